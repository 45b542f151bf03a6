/*
 * Stack-based pool with no in-use tracking: GetObject pops the object returned most recently or
 * calls the generator, and PutObject pushes whatever it is given.
 */
using System;
using System.Collections.Generic;

public class SimpleObjectPool<T>
{
    Stack<T> m_objects;
    Func<T> m_objectGenerator;

    public SimpleObjectPool(Func<T> gen)
    {
        // The generator is checked once here so that GetObject can call it without a null test.
        if (gen == null) throw new ArgumentNullException("SimpleObjectPool::objectGenerator is null");
        m_objectGenerator = gen;

        m_objects = new Stack<T>();
    }

    public T GetObject()
    {
        T rs;
        if (m_objects.Count == 0)
        {
            rs = m_objectGenerator();
        }
        else
        {
            rs = m_objects.Pop();
        }
        return rs;
    }

    public void PutObject(T obj)
    {
        m_objects.Push(obj);
    }
}
