/// <summary>
                  
                  /// android 接口类 
                  /// </summary>
                  using UnityEngine;
                  
                  
                  /// <summary>
                  /// Wraps the current Unity Android activity and reads device values from its Java
                  /// fields and methods; on Win32 builds every getter returns a local fallback
                  /// instead of touching Java.
                  /// </summary>
                  public class Android {
	
	static Android m_instance = null;
	/// <summary>
	/// Created and initialised lazily on first access; later accesses reuse the same object.
	/// </summary>
	public static Android instance
	{
		get
		{
			if (m_instance == null) {
				m_instance = new Android ();
				m_instance.Init ();
			}
			return m_instance;
		}
	}

	void Init()
	{
		// On Win32, jc and jo stay null, which is why every getter checks isWin32 first.
		if (AppMgr.isWin32)
		{
			return;
		}

		if (null == jc)
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		if (null == jc)
		{
			Debug.LogError("Platform_Android: no jc!");
			return;
		}

		if (null == jo)
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		TLogHelper.Log(TLogCategories.NET,"Android.Init:OK!");
	}	


	AndroidJavaClass jc;
	AndroidJavaObject jo;	
	public string GetDeviceName()
	{
		if( AppMgr.isWin32 )
			return null;
		return jo.Get<string>("m_name");
	}
		
	public int GetScreenWidth()
	{
		if( AppMgr.isWin32 )
			return Screen.width;
		return jo.Get<int>("m_width");
	}	
	
	public int GetScreenHeight()
	{
		if( AppMgr.isWin32 )
			return Screen.height;
		return jo.Get<int>("m_height");
	}

	public string GetMacAddress()
	{
		if( AppMgr.isWin32 )
			return "0";
		string macAdd = jo.Get<string>("m_mac");
		// A null or empty value from Java is reported as "0", the same value Win32 gets.
		if (macAdd == null || macAdd.Length == 0)
		{
			return "0";
		}
		else
		{
			return macAdd;
		}
	}
	
	public string GetApn()
	{
		if( AppMgr.isWin32 )
			return "0";
		string strApn = jo.Get<string>("m_apn");
		if (strApn == null || strApn.Length == 0)
		{
			return "0";
		}
		else
		{
			return strApn;
		}
	}

	public string GetApnProxy()
	{
		if( AppMgr.isWin32 )
			return "0";
		string strApnProxy = jo.Get<string>("m_apnProxy");
		if (strApnProxy == null || strApnProxy.Length == 0)
		{
			return "0";
		}
		else
		{
			return strApnProxy;
		}
	}
	    
	public void ReFresh()
	{
		if( AppMgr.isWin32 )
			return;		
		jo.Call("Refresh");		
	}	

	public ulong GetStorageRemainning()
	{
		if( AppMgr.isWin32 )
			return int.MaxValue;	
		int av =jo.Call<int>("GeExtStorageAvailBlockCount");	
		int sz =jo.Call<int>("GetExtStorageBlockSize");	
		// Both counts are widened to ulong before multiplying, so the product cannot overflow int;
		// for example, 1000 blocks of 4096 bytes give 4096000 bytes.
		return ((ulong)av)*((ulong)sz);
	}

	public ulong GetStorageTotal()
	{
		if( AppMgr.isWin32 )
			return int.MaxValue;	
		int av =jo.Call<int>("GetExtStorageTotalBlockCount");	
		int sz =jo.Call<int>("GetExtStorageBlockSize");	
		return ((ulong)av)*((ulong)sz);
	}
	
	/// <summary>
	/// Asks the Java runtime, not the C# heap, to collect garbage through java.lang.System.gc.
	/// </summary>
	public void Gc()
	{
		if( AppMgr.isWin32 )
			return;		
		AndroidJavaClass o = new AndroidJavaClass("java.lang.System");
		o.CallStatic("gc");
	}
	
}
