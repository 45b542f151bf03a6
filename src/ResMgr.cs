/*
 * Callers ask for a bundle by name through LoadAssetBundleAsync. AddRequest folds repeat names
 * into one request and adds only the extra listener. Update moves finished WWW requests out of the
 * loading list, queues a PublishPack event for each, and then starts waiting requests up to the
 * limit. ResMgr is registered with LogicCore in Start and listens to its own event, so HandleEvent
 * later runs each pack's listeners in order. The pending and processing event queues inherited
 * from EventDispatcher are shared state that ReleaseSecurityCheck scans under QUEUE_LOCK.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Queues asset bundle loads, runs at most _maxLoading at once, and reports each finished load to
/// its listeners through a queued EVT_RES_LOADED event.
/// </summary>
public class ResMgr : EventDispatcher, IEventListener
{
	#region const/var

	private const uint EVT_RES_LOADED = ResMgrEventDefs.LoadResourcEvent;

	/// <summary>
	/// Set only in Awake; until then it is 0, so Update starts no loads.
	/// </summary>
	private int _maxLoading = 0;

	#endregion const/var


	#region unity_method

	public int GetListenerPriority(uint key)
	{
		return 0;
	}

    /// <summary>
    /// Requests whose WWW has been started, keyed by resource name so AddRequest can spot
    /// duplicates.
    /// </summary>
    List<KeyValuePair<string, WWWorAsBCreateReqLoadIns>> lstLoadingReqRes = new List<KeyValuePair<string, WWWorAsBCreateReqLoadIns>>();
    /// <summary>
    /// First-in, first-out: requests waiting for a free loading slot start in the order they were
    /// added.
    /// </summary>
    Queue<WWWorAsBCreateReqLoadIns> lstWaitingReqRes = new Queue<WWWorAsBCreateReqLoadIns>();
    /// <summary>
    /// Reusable scratch list, so finished entries are removed after the scan instead of during it.
    /// </summary>
    List<KeyValuePair<string, WWWorAsBCreateReqLoadIns>> lstLoadingToMainQueue = new List<KeyValuePair<string, WWWorAsBCreateReqLoadIns>>();

    public void Awake()
    {
        ins = this;
		// Worker count follows CPU cores, clamped to 1..8, e.g. 12 cores gives 8 and a reported 0
		// gives 1.
		_maxLoading = SystemInfo.processorCount;
		_maxLoading = (_maxLoading < 1 ? 1 : _maxLoading);
		_maxLoading = (_maxLoading > 8 ? 8 : _maxLoading);
    }

    private static ResMgr ins = null;
    /// <summary>
    /// 是否启用
    /// </summary>
    public static bool active { get { return (null != ins); } }
    /// <summary>
    /// 主体
    /// </summary>
    public static ResMgr instance { get { return ins; } }

    void Start()
    {
        // Attaching to LogicCore is what lets events queued in Update reach HandleEvent later.
        LogicCore.Instance.AttachDispatcherNow(this);
        AttachListenerNow(this, EVT_RES_LOADED);
    }

    void OnDestroy()
    {
        // LogicCore may already be gone during shutdown, so it is checked before detaching.
        if (LogicCore.IsExist)
        {
            LogicCore.Instance.DetachDispatcherNow(this);
        }
        DetachListenerNow(this, EVT_RES_LOADED);
    }

    public bool HandleEvent(uint key, object obj1, object param)
    {
        switch (key)
        {
            case EVT_RES_LOADED:
                {
                    PublishPack pack = obj1 as PublishPack;
                    if (null != pack)
                    {
                        // A failed load is logged, but listeners are still called with a null
                        // bundle, so OnFinished must accept null.
                        if (null == pack.bundle)
                            Log.LogError("ResMgr.HandleEvent: res: " + pack.resname + " load failed");
                        if (null != pack.lstListener)
                        {
                            int cnt = pack.lstListener.Count;
                            for (int i = 0; i < cnt; ++i)
                            {
                                pack.lstListener[i].OnFinished(pack.bundle);
                            }
                        }
                        ReqRelease(pack.resname);
                    }
                    return false;
                }
            default:
                {
                    break;
                }
        }
        return false;
    }

    #endregion unity_method

    #region loadasbundle
    /// <summary>
    /// A null listener still starts the load, but nobody is told when it finishes.
    /// </summary>
    public void LoadAssetBundleAsync(string resName, IAsBundleLoadListener listener, IAsBundleResChecker resChecker = null)
    {
        if (null != resName)
        {
            AddRequest(resName, listener);
        }
        else
            Log.LogError("ResMgr.LoadAssetBundleAsync: name null");
    }

    WWWorAsBCreateReqLoadIns AddRequest(string resName, IAsBundleLoadListener listener)
    {
        WWWorAsBCreateReqLoadIns req = null;

        // A name that is already loading starts no second WWW; the listener just joins, e.g. two
        // requests for "ui" share one load and both get OnFinished.
        for (int i = 0; i < lstLoadingReqRes.Count; ++i)
        {
            KeyValuePair<string, WWWorAsBCreateReqLoadIns> tmp = lstLoadingReqRes[i];
            if (tmp.Key == resName)
            {
                req = tmp.Value;
                if (null != listener)
                {
                    req.lstListener.Add(listener);
                }
                return req;
            }
        }

        // Also merges with requests still waiting, so a name is in at most one of the two
        // collections.
        foreach (WWWorAsBCreateReqLoadIns iter in lstWaitingReqRes)
        {
            if (iter.resname == resName)
            {
                if (null != listener)
                {
                    iter.lstListener.Add(listener);
                }
                return iter;
            }
        }

        req = new WWWorAsBCreateReqLoadIns(resName);
        if (null != listener)
        {
            req.lstListener.Add(listener);
        }
        lstWaitingReqRes.Enqueue(req);
        return req;
    }
    #endregion loadasbundle

    #region release_Async_Bundle

    public bool ReqRelease(string resName)
    {
        AssetBundle bundle = null;
        if (ReleaseSecurityCheck(resName) && null != bundle)
        {
            bundle.Unload(false);
            return true;
        }
        return false;
    }

    bool ReleaseSecurityCheck(string resName)
    {
        bool ret = true;
        // Holds the dispatcher's queue lock while both event queues are scanned.
        lock (QUEUE_LOCK)
        {
            foreach (IEvent iter in pendingEventQ)
            {
                // Returns false while any load event for this name is still queued or being
                // processed.
                if (iter.GetKey() == EVT_RES_LOADED && iter.GetParam1() is PublishPack && (iter.GetParam1() as PublishPack).resname == resName)
                {
                    ret = false;
                    break;
                }
            }
            foreach (IEvent iter in processingEventQ)
            {
                if (iter.GetKey() == EVT_RES_LOADED && iter.GetParam1() is PublishPack && (iter.GetParam1() as PublishPack).resname == resName)
                {
                    ret = false;
                    break;
                }
            }
        }
        return ret;
    }
    #endregion release_Async_Bundle

    public void Update()
    {
        if (lstLoadingReqRes.Count > 0)
        {
            lstLoadingToMainQueue.Clear();
            for (int i = 0; i < lstLoadingReqRes.Count; ++i)
            {
                KeyValuePair<string, WWWorAsBCreateReqLoadIns> tmpShell = lstLoadingReqRes[i];
                WWWorAsBCreateReqLoadIns tmp = lstLoadingReqRes[i].Value;
                // A request whose WWW was never created counts as done, so it cannot block a slot.
                if (tmp.isDone)
                {
                    lstLoadingToMainQueue.Add(tmpShell);
                    // On error the pack carries a null bundle instead of the WWW's result.
                    QueueEvent(EVT_RES_LOADED, new PublishPack(tmp.resname, tmp.isOK ? tmp.assetBundle : null, tmp.lstListener), null);
                }
            }
            for (int i = 0; i < lstLoadingToMainQueue.Count; ++i)
            {
                lstLoadingReqRes.Remove(lstLoadingToMainQueue[i]);
            }
        }

        // Finished requests have just been removed, so their slots are refilled in the same frame,
        // e.g. limit 4, 4 loading, 1 done: one waiting request starts now.
        while (lstLoadingReqRes.Count < _maxLoading && lstWaitingReqRes.Count != 0)
        {
            WWWorAsBCreateReqLoadIns req = lstWaitingReqRes.Dequeue();
            lstLoadingReqRes.Add(new KeyValuePair<string, WWWorAsBCreateReqLoadIns>(req.resname, req));
            req.Do();
        }
    }

    #region Inner_Tool_Class

    public interface IAsBundleLoadListener
    {
        void OnFinished(AssetBundle asBundle);
    }

    public interface IAsBundleResChecker
    {
        bool Check(AssetBundle asBundle);
    }

    /// <summary>
    /// loading resource with a dispatcher bundle.
    /// </summary>
    class WWWorAsBCreateReqLoadIns
    {
        private WWW unityAsynLoadReqIns = null;
        public string resname = null;

        // callback mechanism
        public List<IAsBundleLoadListener> lstListener = new List<IAsBundleLoadListener>();

        public WWWorAsBCreateReqLoadIns(string _res)
        {
            resname = _res;
        }

        public void Do()
        {
            unityAsynLoadReqIns = new WWW((File.Exists(AppMgr.sLocalResDir + "/" + resname + AppMgr.ResFileExt) ? "file://" + AppMgr.sLocalResDir : "file://" + AppMgr.StreamingAssetsRoot) + "/" + resname + AppMgr.ResFileExt);
        }

        /// <summary>
        /// True only once the WWW exists and reports no error.
        /// </summary>
        public bool isOK { get { return (null != unityAsynLoadReqIns) ? (null == unityAsynLoadReqIns.error) : false; } }
        public bool isDone { get { return (null != unityAsynLoadReqIns) ? (unityAsynLoadReqIns.isDone) : true; } }
        public AssetBundle assetBundle { get { return ((null != unityAsynLoadReqIns) && (unityAsynLoadReqIns.isDone) ? unityAsynLoadReqIns.assetBundle : null); } }
    }

    class PublishPack
    {
        public AssetBundle bundle = null;
        public string resname = null;
        public List<IAsBundleLoadListener> lstListener = null;
        public PublishPack(string _resname, AssetBundle _bundle, List<IAsBundleLoadListener> _lstListener)
        {
            resname = _resname;
            bundle = _bundle;
            lstListener = _lstListener;
        }
        /// <summary>
        /// With a null listener lstListener stays null, which HandleEvent checks before looping.
        /// </summary>
        public PublishPack(string _resname, AssetBundle _bundle, IAsBundleLoadListener _listener)
        {
            resname = _resname;
            bundle = _bundle;
            if (null != _listener)
            {
                lstListener = new List<IAsBundleLoadListener>();
                lstListener.Add(_listener);
            }
        }
    }

    #endregion Inner_Tool_Class
}
