/*
 * Pools JRActor objects on top of SurvivalObjectPool. New actors come from a caller-supplied
 * factory that always receives the same object name. Each actor handed back is re-parented under
 * one transform before it joins the idle list.
 */
using UnityEngine;
using System;

public class JRActorPool : SurvivalObjectPool<JRActor>
{
    public JRActorPool(Transform parent, Func<string, JRActor> generatorCb, string objectName, DAction<JRActor> onSurvialOverHandler = null, bool isNeedSurvivalCheck = false)
        : base(null, 5f, onSurvialOverHandler, isNeedSurvivalCheck)
    {
        m_parent = parent;
        _objectName = objectName;
        m_generatorCb = generatorCb;
    }

    protected override JRActor Generator()
    {
        if (m_generatorCb == null)
        {
            return null;
        }
        return m_generatorCb(_objectName);
    }

    public override void PutObject(JRActor t)
    {
        if (null == t)
        {
            return;
        }
        if (null != m_parent)
        {
            // Re-parenting happens before the base call, so an actor is already under m_parent
            // when it becomes idle.
            t.transform.parent = m_parent;
        }
        base.PutObject(t);
    }

    private Transform m_parent;
    private Func<string, JRActor> m_generatorCb;
    private string _objectName;
}
