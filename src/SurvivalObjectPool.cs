/*
 * Object pool that evicts idle objects whose survival check fails. While checking is active, a
 * TimeMgr late interval calls OnSurvivalCheck every checkSurvivalTimeInSec seconds. That method
 * asks each idle object IsSurvival with the interval, removes the failures from the idle list,
 * calls their OnSurvialOver and then the optional handler, and arms the next interval. PutObject
 * resets an object's survival before it becomes idle, and StartCheckSurvival resets every idle
 * object so each begins a fresh period.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SurvivalObjectPool<T> : ObjectPool<T> where T : ISurvialObject
{
    /// <summary>
    /// Checking starts here only when isNeedSurvivalCheck is set; otherwise callers must call
    /// StartCheckSurvival themselves.
    /// </summary>
    public SurvivalObjectPool(Func<T> gen, float checkSurvivalTimeInSec = 5, DAction<T> onSurvialOverHandler = null, bool isNeedSurvivalCheck = false) : base(gen)
    {
        this.checkSurvivalTimeInSec = checkSurvivalTimeInSec;
        m_survivalOverHandle = onSurvialOverHandler;
        if (isNeedSurvivalCheck)
        {
            StartCheckSurvival();
        }
    }

    public void StartCheckSurvival()
    {
        for (int i = 0; i < m_idleObjects.Count; ++i)
        {
            if (null != m_idleObjects[i])
            {
                m_idleObjects[i].ResetSurvival();
            }
        }
        // The timer fires once; OnSurvivalCheck re-arms it, so it runs every
        // checkSurvivalTimeInSec.
        TimeMgr.instance.SetIntervalLate(checkSurvivalTimeInSec, OnSurvivalCheck);
    }

    public void StopCheckSurvival()
    {
        // OnSurvivalCheck arms each next interval itself, so removing the pending one ends the
        // repeating checks.
        TimeMgr.instance.RemoveIntervalLate(OnSurvivalCheck);
    }

    private void OnSurvivalCheck()
    {
        // Failures are collected first and removed afterwards so that the idle list is not changed
        // while it is being indexed.
        List<ISurvialObject> needRemove = new List<ISurvialObject>();
        for (int i = 0; i < this.m_idleObjects.Count; ++i)
        {
            ISurvialObject survialObj = this.m_idleObjects[i];
            if (null == survialObj)
            {
                continue;
            }
            if (!survialObj.IsSurvival(checkSurvivalTimeInSec))
            {
                needRemove.Add(survialObj);
            }
        }
        for (int i = 0; i < needRemove.Count; ++i)
        {
            this.m_idleObjects.Remove((T)needRemove[i]);
            // The object's own OnSurvialOver runs before the pool's handler sees it.
            needRemove[i].OnSurvialOver();
            if (null != m_survivalOverHandle)
            {
                m_survivalOverHandle((T)needRemove[i]);
            }
        }

        TimeMgr.instance.SetIntervalLate(checkSurvivalTimeInSec, OnSurvivalCheck);
    }

    public override void PutObject(T t)
    {
        ISurvialObject survialObj = t;
        if (null == survialObj)
        {
            // Null is ignored and stays in the in-use list.
            return;
        }
        survialObj.ResetSurvival();

        base.PutObject(t);
    }

    private DAction<T> m_survivalOverHandle;
    private float checkSurvivalTimeInSec = 5f;
}
