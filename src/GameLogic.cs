/*
 * An event dispatcher published as a singleton in Awake and attached to LogicCore in Start.
 * OnDestroy detaches it only if LogicCore still exists.
 */
using UnityEngine;

public class GameLogic : EventDispatcher
{
    static GameLogic instance = null;

    public static GameLogic Instance
    {
        get
        {
            return instance;
        }
    }

    public static bool HasInstance
    {
        get
        {
            return instance != null;
        }
    }

    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LogicCore.Instance.AttachDispatcherNow(this);
    }

    void OnDestroy()
    {
        if(LogicCore.IsExist)
        {
            LogicCore.Instance.DetachDispatcherNow(this);
        }
    }

    void Update()
    {
    }
}
