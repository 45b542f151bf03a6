/*
 * Root event dispatcher singleton kept across scene loads; each frame it applies pending tree
 * changes, then dispatches queued events.
 */
using UnityEngine;

public class LogicCore : EventDispatcher {

    static LogicCore instance = null;

    public static LogicCore Instance {
        get { return instance; }
    }

    public static bool IsExist {
        get { return instance != null; }
    }

    public void Awake() {
        instance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }


    public void Update() {
        // Updating first lets queued attaches take effect before this frame's dispatch.
        UpdateTree();
        DispatchEvent();
    }


    public override void OnApplicationQuit() {
        base.OnApplicationQuit();
        // Clearing instance makes IsExist false, which HttpMgr.OnDestroy checks before detaching.
        instance = null;
    }

}
