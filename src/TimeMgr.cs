/*
 * One instance, published through the static in Awake, offers one-shot timers fired in Update
 * (SetInterval), one-shot timers fired in LateUpdate (SetIntervalLate), and next-frame calls.
 * Timers are keyed by delegate, so setting an equal delegate again replaces its deadline.
 * Next-frame callbacks are collected in queuedUpdateList, swapped into updateList in LateUpdate,
 * and run and cleared in the following Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeMgr : MonoBehaviour
{
    static TimeMgr tm = null;

    private Dictionary<OnInterval, float> intervalList = new Dictionary<OnInterval, float>();
    /// <summary>
    /// Scratch lists for due timers, so the dictionaries are not changed while being enumerated.
    /// </summary>
    private List<OnInterval> intervalDelFlag = new List<OnInterval>();
    // to avoid new operation in the Update(which may causes Garbage Collection Callback's calling frequency.
    List<OnNextUpdate> updateList = new List<OnNextUpdate>();
    List<OnNextUpdate> queuedUpdateList = new List<OnNextUpdate>();

	private Dictionary<OnInterval, float> intervalLateList = new Dictionary<OnInterval, float>();
	private List<OnInterval> intervalLateDelFlag = new List<OnInterval>();

    public void Awake()
    {
        tm = this;
    }

    static public bool active { get { return (null != tm); } }
    static public TimeMgr instance { get { return tm; } }

    public void SetInterval(float timeSpan, OnInterval callback)
    {
        if (null == callback)
            return;
        // Deadline is absolute game time, e.g. at Time.time 10 with span 2.5 it fires in the first
        // Update where Time.time is at least 12.5.
        intervalList[callback] = Time.time + timeSpan;
    }

    public void RemoveInterval(OnInterval callback)
    {
        if (null == callback)
            return;
        if(intervalList.ContainsKey(callback))
            intervalList.Remove(callback);
    }

	public void SetIntervalLate(float timeSpan, OnInterval callback)
	{
		if (null == callback)
			return;
		intervalLateList[callback] = Time.time + timeSpan;
	}
	
	public void RemoveIntervalLate(OnInterval callback)
	{
		if (null == callback)
			return;
		if(intervalLateList.ContainsKey(callback))
			intervalLateList.Remove(callback);
	}

    public void NextUpdateCall(OnNextUpdate callback)
    {
        if (null == callback)
            return;
        // Adding the same callback twice before it runs schedules it once.
        if (!queuedUpdateList.Contains(callback))
            queuedUpdateList.Add(callback);
    }

    void Update()
    {
        // next update list
        for(int i = 0, cnt = updateList.Count; i < cnt; ++i)
        {
            // Callbacks that call NextUpdateCall here land in queuedUpdateList, so they run next
            // frame, not in this loop.
            updateList[i]();
        }
        updateList.Clear();

        if (intervalList.Count > 0)
        {
            foreach (KeyValuePair<OnInterval, float> iter in intervalList)
            {
                if (iter.Value <= Time.time)
                    intervalDelFlag.Add(iter.Key);
            }
            for(int i = 0, cnt = intervalDelFlag.Count; i < cnt; ++i)
            {
                intervalList.Remove(intervalDelFlag[i]);
                // The entry is removed before the call, so a callback can re-register itself with
                // SetInterval.
                intervalDelFlag[i]();
            }
            intervalDelFlag.Clear();
        }
    }

	void LateUpdate()
	{
		// next update list
		if(queuedUpdateList.Count > 0)
		{
            // Swapping instead of copying reuses both lists; updateList was cleared in Update, so
            // the emptied list becomes the new queue.
            List<OnNextUpdate> tmp = updateList;
            updateList = queuedUpdateList;
            queuedUpdateList = tmp;
		}

		if (intervalLateList.Count > 0)
		{
			foreach (KeyValuePair<OnInterval, float> iter in intervalLateList)
			{
				if (iter.Value <= Time.time)
					intervalLateDelFlag.Add(iter.Key);
			}
			for(int i = 0, cnt = intervalLateDelFlag.Count; i < cnt; ++i)
			{
				intervalLateList.Remove(intervalLateDelFlag[i]);
				intervalLateDelFlag[i]();
			}
			intervalLateDelFlag.Clear();
		}
	}
}
