using UnityEngine;

/// <summary>
/// Scene object that registers itself with NetMgr as the network event dispatcher.
/// </summary>
public class NetEventMgr : EventDispatcher
{
	private static NetEventMgr s_instance;
	public int GetListenerPriority(uint	msgId)
	{
		return 0;
	}

	public static NetEventMgr Instance
	{
		get
		{
			return s_instance;
		}
	}

	public static bool HasInstance
	{
		get
		{
			return s_instance != null;
		}
	}

	// Lifecycle
	public void Awake()
	{
		// Set in Awake so Instance is available before any Start runs, including the attach in
		// Start.
		s_instance = this;
	}

	private void Start()
	{
		NetMgr.instance.AttachDispatcherNow(this);
	}

	private void OnDestroy()
	{
	    // Skips detaching when NetMgr is already gone.
	    if (NetMgr.IsLoaded)
	    {
            //if NetMgr.Release() called after EventDispatcher.Release() ,we don't need to DetachDispatcherNow 
            //because we've already deleted all dispatcher in the function of NetMgr.Release()
	        NetMgr.instance.DetachDispatcherNow(this);
	    }
	}
}
