/*
 * Generic pool that keeps idle objects and in-use objects in two lists. GetObject takes the idle
 * object returned most recently, or builds a new one through Generator, and records it as in use.
 * PutObject moves an object back to idle. Pre-filling with CreateImmediate or CreateInCoroutine
 * also goes through PutObject, so subclass overrides apply to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ObjectPool<T>
{
    protected List<T> m_idleObjects;
    protected List<T> m_usingObjects;
    private Func<T> m_objectGenerator;

    public ObjectPool(Func<T> gen)
    {
        m_objectGenerator = gen;
        m_idleObjects = new List<T>();
        m_usingObjects = new List<T>();
    }

    public int GetUsingCount()
    {
        return m_usingObjects.Count;
    }

    public int GetIdleCount()
    {
        return m_idleObjects.Count;
    }

    public virtual void CreateImmediate(uint num)
    {
        for (int i = 0; i < num; ++i)
        {
            PutObject(Generator());
        }
    }

    public virtual IEnumerator CreateInCoroutine(uint uCreateNum, uint uNumPerFrame = 0)
    {
        if (uNumPerFrame == 0)
        {
            CreateImmediate(uCreateNum);
            yield break;
        }

        for (int i = 0; i < uCreateNum; ++i)
        {
            PutObject(Generator());
            // Yields after the first object and after every uNumPerFrame-th one; with uNumPerFrame
            // 3 and 7 objects, it pauses after i = 0, 3 and 6.
            if( i % uNumPerFrame == 0)
                yield return null;
        }
    }

    public virtual T GetObject()
    {
        T rs;
        if (m_idleObjects.Count == 0)
        {
            rs = Generator();

        }
        else
        {
            rs = m_idleObjects[m_idleObjects.Count - 1];
            m_idleObjects.RemoveAt(m_idleObjects.Count - 1);
        }
        m_usingObjects.Add(rs);
        return rs;
    }

    public virtual void PutObject(T t)
    {
        if (null == t)
        {
            return;
        }

        // Remove does nothing for an object that was never taken out, so pre-filled objects are
        // simply added to idle.
        m_usingObjects.Remove(t);
        m_idleObjects.Add(t);
    }

    protected virtual T Generator()
    {
        return m_objectGenerator();
    }
}
