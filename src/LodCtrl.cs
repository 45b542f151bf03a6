/*
 * Lowers or raises the global shader LOD cap from measured frame time, once a
 * LOGIC_EVENT_GAME_INIT event arrives through the listener registered in Start. Update feeds
 * UpdateLodByFrameRate, which averages frame time over windows of about three seconds and hands
 * each average to AdjustLodLevelIfNeeded, which steps one place along a fixed list of levels. Each
 * change goes to Shader.globalMaximumLOD, is saved to the env param "lodLevel" so the next start
 * reads it back, and is queued as a LOGIC_EVENT_GAME_LODLEVEL_CHANGE event carrying the new level.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectLodCtrl : MonoBehaviour
{
    public GameObject m_lod0;
    public GameObject m_lod1;
    public GameObject m_lod2;
}

public class LodCtrl : EventDispatcher, IEventListener
{
    private static LodCtrl s_instance = null;

    private bool m_enableAdjust = false;
    private float m_accumTime = 0;
    private int m_accumCount = 0;
    private const float m_adjustInterval = 3.0f;
    private float m_frameTime = 1.0f/60.0f;
    /// <summary>
    /// Averages slower than 1/30 s (about 33.3 ms) step toward a lower level; averages faster than
    /// 1/50 s (20 ms) step back up. Between the two the level stays, so it does not flip on every
    /// window.
    /// </summary>
    private const float m_decreaseLodThreshold = 1.0f/30.0f;
    private const float m_raiseLodThreshold = 1.0f/50.0f;
    private const float m_frameRateTolerance = 0.001f;
    private int m_curLodLevel = 600;
    public int CurLodLevel
    {
        get
        {
            return m_curLodLevel;
        }
    }
    private int m_curLodLevelIndex = 0;

    /// <summary>
    /// Ordered from highest to lowest level, so index 0 is the highest.
    /// </summary>
    private List<int> m_lodLevels = new List<int>();

    public int GetListenerPriority(uint dwEventID)
    {
        return 0;
    }

    public void Awake()
    {
        s_instance = this;
    }

    public static bool isInitied
    {
        get { return s_instance != null; }
    }

    public static LodCtrl Instance
    {
        get { return s_instance; }
    }
    
    void Start()
    {
        // Registered as a dispatcher so QueueEvent in _OnLodLevelChange reaches listeners;
        // OnDestroy undoes both registrations only if the singletons still exist.
        LogicCore.Instance.AttachDispatcherNow(this);
        GameLogic.Instance.AttachListenerNow(this, (uint)LOGIC_EVENT.LOGIC_EVENT_GAME_INIT);
        InitLodLevels();
    }
    
    void OnDestroy()
    {
        if (LogicCore.IsExist)
        {
            LogicCore.Instance.DetachDispatcherNow(this);
        }
        if (GameLogic.HasInstance)
        {
            GameLogic.Instance.DetachListenerNow(this, (uint)LOGIC_EVENT.LOGIC_EVENT_GAME_INIT);
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLodByFrameRate();
    }

    public bool HandleEvent(uint dwEventID, object objID, object objParam)
    {
        switch (dwEventID)
        {
            case (uint)LOGIC_EVENT.LOGIC_EVENT_GAME_INIT:
            {
                StartLodAdjust();
                break;
            }
            default:
                break;
        }
        return false;
    }

    public void StartLodAdjust()
    {
        m_enableAdjust = true;
    }

    public void StopLodAdjust()
    {
        m_enableAdjust = false;
    }

    public void UpdateLodByFrameRate()
    {
        if (m_enableAdjust)
        {
            m_accumCount++;
            m_accumTime += Time.deltaTime;
            if (m_accumTime >= m_adjustInterval)
            {
                // m_accumCount is incremented before this, so the divisor is at least 1. Example:
                // 150 frames in 3.0 s gives 0.02, which is neither above 1/30 nor below 1/50, so
                // nothing changes.
                m_frameTime = m_accumTime / m_accumCount;
                m_accumCount = 0;
                m_accumTime = 0f;
                AdjustLodLevelIfNeeded();
            }
        }
    }

    private void InitLodLevels()
    {
        m_lodLevels.Clear();
        m_lodLevels.Add(600);
        m_lodLevels.Add(310);
        m_lodLevels.Add(300);

        string strLod = AppMgr.GetEnvParam("lodLevel");
        // A failed TryParse leaves 0 in the field, which the default then replaces; the default is
        // stored back so later runs find it.
        if (strLod == null || !int.TryParse(strLod, out m_curLodLevel))
        {
            m_curLodLevel = m_lodLevels[0];
            AppMgr.SetEnvParam("lodLevel", m_curLodLevel.ToString());
        }   
        // A parsed level that is not in the list gives IndexOf -1, so the index falls back to 0
        // while the parsed value itself still goes to the shader cap.
        m_curLodLevelIndex = Mathf.Max(0, m_lodLevels.IndexOf(m_curLodLevel));
        Shader.globalMaximumLOD = m_curLodLevel;
    }

    private void AdjustLodLevelIfNeeded()
    {
        bool bRaise = m_frameTime < m_raiseLodThreshold;
        bool bDecrease = m_frameTime > m_decreaseLodThreshold;
        if (m_lodLevels.Count == 0)
        {
            return;
        }
        if (bRaise || bDecrease)
        {
            // Decrease is tested first and stops at the last entry, and raise stops at index 0, so
            // the index stays inside the list. Example: at 310 (index 1) with an average of 0.015
            // s, the index moves to 0 and the level becomes 600.
            if (bDecrease && m_curLodLevelIndex != m_lodLevels.Count - 1)
            {
                m_curLodLevelIndex++;
                _OnLodLevelChange();
            }
            else if (bRaise && m_curLodLevelIndex != 0)
            {
                m_curLodLevelIndex--;
                _OnLodLevelChange();
            }
        }
    }

    private void _OnLodLevelChange()
    {
        m_curLodLevel = m_lodLevels[m_curLodLevelIndex];
        Shader.globalMaximumLOD = m_curLodLevel;
        AppMgr.SetEnvParam("lodLevel", m_curLodLevel.ToString());
        QueueEvent((uint)LOGIC_EVENT.LOGIC_EVENT_GAME_LODLEVEL_CHANGE, m_curLodLevel, null);
        Log.LogPrint("LodCtrl._OnLodLevelChange: curLodLevel changes to " + m_curLodLevel);
    }
}
