/*
 * Unity component that, on Start, attaches itself to LogicCore's dispatcher, wires the login
 * suit's callbacks and caches the MAC address, APN and proxy from the Android bridge. When the
 * login suit reports success, OnMsdkLoginOK passes the platform ID, auth type, app ID, open ID and
 * token to TGCPInterface and then sends a beat message through NetMgr. Unless
 * AppMgr.DisableCheckNetState is set, Update polls Application.internetReachability every frame
 * and refreshes the APN and proxy when it changes. PayMoney routes payments through the pay suit
 * to result handlers that only log. Instance stays null until a PlatformMgr has run Awake.
 */
using System;
using UnityEngine;

/// <summary>
/// 平台管理.
/// </summary>
public class PlatformMgr : EventDispatcher, IEventListener
{
    #region 内部单间 + 构造
    /// <summary>
    /// Set by Awake; if several PlatformMgr components exist, the last one to awake is the one
    /// returned.
    /// </summary>
    private static PlatformMgr instance = null;

    public static PlatformMgr Instance { get { return instance; } }
    public static bool IsInstanceOn { get { return instance != null; } }

    private int m_cache_wifi_signal_level = 0;
    public int WifiSignalLevel { get { return m_cache_wifi_signal_level; } }
    #region 构造 + Awake()
    public void Awake()
    {
        instance = this;
    }
    #endregion
    #endregion

    #region Unity Mono生命周期
    /// <summary>
    /// Runs after Awake has set Instance; LogicCore.Instance and Android.instance must exist by
    /// now.
    /// </summary>
    private void Start()
    {
        LogicCore.Instance.AttachDispatcher(this);
        InitPlatform();
        InitPlatFormInfo();
    }

    private void Update( )
    {
        // With DisableCheckNetState set, the poll is skipped and m_info keeps the APN and proxy
        // read at Start.
        if (!AppMgr.DisableCheckNetState)
        {
            DetectNetChange();
        }
    }

    private void OnDestroy( )
    {
        // IsExist is checked so LogicCore.Instance is not touched when no LogicCore instance
        // exists.
        if (LogicCore.IsExist)
        {
            LogicCore.Instance.DetachDispatcher(this);
        }
    }
    #endregion

    #region 平台登录
    void InitPlatform()
    {
        // If Init fails, SetDelegate is never called, so login results from the suit do not reach
        // this manager.
        if (!PlatformSuitFactory.GetLoginSuit().Init())
        {
            Log.LogPrint("PlatformMgr:InitPlatform init fail!");
            return;
        }
        PlatformSuitFactory.GetLoginSuit().SetDelegate(OnMsdkLoginOK, OnMsdkLoginFail);
    }

    public class PlatFormInfo
    {
        /// <summary>
        /// Starts at the enum default, NotReachable, so the first Update on a connected device logs
        /// a change and re-reads the APN and proxy.
        /// </summary>
        public NetworkReachability m_cache_net_state;
        /// <summary>
        /// These fields keep the string "0" until InitPlatFormInfo fills them.
        /// </summary>
        public string mac_address = "0";
        public string apn = "0";
        public string proxy = "0";
    };
    public enum PLATFORM_ERR
    {
        Err_No = 0,
        Err_LoginFail = 1,
    };

    private void OnMsdkLoginOK(ILoginSuit suit)
    {
        // The explicit cast throws for a suit that does not implement IMsdkLoginSuit, so the null
        // check below only catches a null suit.
        IMsdkLoginSuit msdk = (IMsdkLoginSuit)suit;
        if (null == msdk)
        {
            return;
        }
        // Each TGCP step logs a non-zero return code and carries on, so the later setters and the
        // beat message still run after a failed step.
        int result = TGCPInterface.CreateAndInit(msdk.GetPlatformID(), msdk.GetAuthType(), NetMgr.TGCP_INIT_FLAGS);
        if (0 != result)
        {
            Log.LogError("PlatformMgr:OnMsdkLoginOK->CreateAndInit fail! ret=" + result);
        }

        // The literal is passed as the app ID together with its character length.
        string appid = "TGCP_APP_ID";
        result = TGCPInterface.TGCP_SetAppid(appid, appid.Length);
        if (0 != result)
        {
            Log.LogError("PlatformMgr:OnMsdkLoginOK->TGCP_SetAppid fail! ret=" + result);
        }

        string openid = msdk.GetOpenID();
        Log.LogError("OnMsdkLoginOK:openID=" + openid);
        // Uses openid.Length directly, so GetOpenID must not return null; MsdkLoginSuit returns an
        // empty string when its SDK is missing.
        result = TGCPInterface.TGCP_SetOpenid(openid, openid.Length, 1);
        if (0 != result)
        {
            Log.LogError("PlatformMgr:OnMsdkLoginOK->TGCP_SetOpenid fail! ret=" + result);
        }

        string accessToken = msdk.GetToken();
        // Only the token's length is logged, never its value.
        Log.LogError("OnMsdkLoginOK:GetToken length=" + (accessToken == null ? 0 : accessToken.Length));
        result = TGCPInterface.TGCP_SetToken(accessToken, accessToken.Length);
        if (0 != result)
        {
            Log.LogError("PlatformMgr:OnMsdkLoginOK->TGCP_SetToken fail! ret=" + result);
        }

        // The first message to the game server starts the connection; the heartbeats follow.
        star_def.CSMsgC beat = new star_def.CSMsgC();
        beat.nCmd = (short)CSCmd.CMD_BEAT_C;
        NetMgr.instance.SendMsg(beat, false);
    }

    private void OnMsdkLoginFail(ILoginSuit suit, string msg)
    {
        if (null == msg || msg.Length == 0)
        {
            return;
        }
    }
    

    public void LogoutPlatform()
    {
        Log.LogError("PlatformMgr.LogoutPlatform");
        PlatformSuitFactory.GetLoginSuit().Logout();
    }
    #endregion

    #region 平台支付
    /// <summary>
    /// The delegates are registered before every payment so that this payment's result reaches the
    /// handlers below; the bool from PayMoney is ignored.
    /// </summary>
    public void PayMoney()
    {
        PlatformSuitFactory.GetPaySuit().SetDelegate(OnPayMoneySuccess, OnPayMoneyFail);
        PlatformSuitFactory.GetPaySuit().PayMoney();
    }

    public void OnPayMoneySuccess(int realSaveNum)
    {
        // Both handlers only log, and no game state changes here.
        Log.LogError("PlatformMgr.OnPayMoneySuccess: realSaveNum=" + realSaveNum.ToString());
    }

    public void OnPayMoneyFail(PAY_FAILE_CODE pay_faile)
    {
        Log.LogError("PlatformMgr.OnPayMoneySuccess: OnPayMoneyFail=" + pay_faile.ToString());
    }
    #endregion

    #region 平台相关技术
    /// <summary>
    /// Bit-flag values: each APN kind takes its own bit, APN_DEFAULT is 1 and APN_UNKNOWN is 0.
    /// </summary>
    public enum Apn_
    {
        APN_UNKNOWN = 0,
        APN_DEFAULT = 1,
        APN_CMNET = 1 << 1,
        APN_CMWAP = 1 << 2,
        APN_WIFI = 1 << 3,
        APN_UNINET = 1 << 4,
        APN_UNIWAP = 1 << 5,
        APN_NET = 1 << 6,
        APN_WAP = 1 << 7,
        APN_CTNET = 1 << 8,
        APN_CTWAP = 1 << 9,
        APN_CMWIFI = 1 << 10,
        APN_UNIWIFI = 1 << 11,
        APN_CTWIFI = 1 << 12,
        APN_UNI3GNET = 1 << 13,
        APN_UNI3GWAP = 1 << 14,
        APN_HKWIFI = 1 << 15,
    }
    public PlatFormInfo m_Info { get { return this.m_info; } }
    PlatFormInfo m_info = new PlatFormInfo();

    //是否wifi
    public bool IsWifi()
    {
        // Reachability over a local area network counts as wifi.
        return UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }
    //是否3G手机网络
    public bool IsNetG()
    {
        return UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }
    public enum MobileNet_
    {
        MobileNet_No = 0,
        MobileNet_Wifi = 1,
        MobileNet_G = 2,
    };
    //联网方式
    public sbyte GetMobileNet()
    {
        // Reachability holds a single value, so at most one test matches, giving 1 for wifi, 2 for
        // a carrier network and 0 otherwise.
        if (IsWifi())
        {
            return (sbyte)MobileNet_.MobileNet_Wifi;
        }
        else if (IsNetG())
        {
            return (sbyte)MobileNet_.MobileNet_G;
        }
        else
        {
            return (sbyte)MobileNet_.MobileNet_No;
        }
    }

    public void InitPlatFormInfo()
    {
        Log.LogError("PlatformMgr.InitPlatFormInfo:...........................");
        // Called from Start; it overwrites the "0" defaults, and PrintPlatformInfo then logs the
        // new values.
        m_info.mac_address = Android.instance.GetMacAddress();
        m_info.apn = Android.instance.GetApn();
        m_info.proxy = Android.instance.GetApnProxy();

        PrintPlatformInfo();
    }

    public void PrintPlatformInfo(bool isStack = false)
    {
        // Builds a multi-line report, with tabs between labels and values, from SystemInfo, Screen
        // and the cached MAC and APN; the proxy is not included.
        string deviceInfo = string.Empty;
        deviceInfo += "Dev name:\t" + SystemInfo.deviceName;
        deviceInfo += "\n";
        deviceInfo += "Dev type:\t" + SystemInfo.deviceType;
        deviceInfo += "\n";
        deviceInfo += "System:\t" + SystemInfo.operatingSystem;
        deviceInfo += "\n";
        deviceInfo += "DPI:\t" + Screen.dpi;
        deviceInfo += "\n";
        deviceInfo += "Proccessor type:\t" + SystemInfo.processorType;
        deviceInfo += "\n";
        deviceInfo += "Proccessor count:\t" + SystemInfo.processorCount;
        deviceInfo += "\n";
        deviceInfo += "System memory size:\t" + SystemInfo.systemMemorySize;
        deviceInfo += "\n";
        deviceInfo += "GL Rander:\t" + SystemInfo.graphicsDeviceVendor;
        deviceInfo += "\n";
        deviceInfo += "GL Rander Version:\t" + SystemInfo.graphicsDeviceVersion;
        deviceInfo += "\n";
        deviceInfo += "Device ID:\t" + SystemInfo.deviceUniqueIdentifier;
        deviceInfo += "\n";
        deviceInfo += "Network:\t" + Application.internetReachability;
        deviceInfo += "\n";
        deviceInfo += "Screen Width:\t" + Screen.width + "    ";
        deviceInfo += "Screen Height:\t" + Screen.height;
        deviceInfo += "\n";
        deviceInfo += "Mac:\t" + m_info.mac_address + "    ";
        deviceInfo += "Apn:\t" + m_info.apn;
        deviceInfo += "\n";

        Log.LogError("PlatformMgr.PrintPlatformInfo:deviceInfo=" + deviceInfo);
    }
 
    void DetectNetChange()
    {
        // Only a change in reachability refreshes the APN and proxy; the MAC address is read only
        // once, in InitPlatFormInfo.
        if (Application.internetReachability != m_info.m_cache_net_state)
        {
            Log.LogError("PlatformMgr.DetectNetChange: previous net=" + m_info.m_cache_net_state.ToString() + " , new net=" + Application.internetReachability.ToString());
            m_info.m_cache_net_state = Application.internetReachability;
            m_info.apn = Android.instance.GetApn();
            m_info.proxy = Android.instance.GetApnProxy();
        }
    }    

    /// <summary>
    /// Matches prefixes of the lower-cased APN in a fixed order, and the first match wins; for
    /// example "CMNET.internet" becomes "cmnet.internet" and gives APN_CMNET. For "#777" the proxy
    /// decides: a non-empty proxy gives APN_CTWAP, otherwise APN_CTNET. A null _strApn throws on
    /// ToLower.
    /// </summary>
    private Apn_ GetApnType(string _strApn, string _strProxy)
    {
        String apn = _strApn.ToLower();
        if (apn.StartsWith("wifi")) return Apn_.APN_WIFI;
        if (apn.StartsWith("cmwap")) return Apn_.APN_CMWAP;
        if (apn.StartsWith("cmnet") || apn.StartsWith("epc.tmobile.com")) return Apn_.APN_CMNET;
        if (apn.StartsWith("uniwap")) return Apn_.APN_UNIWAP;
        if (apn.StartsWith("uninet")) return Apn_.APN_UNINET;
        if (apn.StartsWith("wap")) return Apn_.APN_WAP;
        if (apn.StartsWith("net")) return Apn_.APN_NET;
        if (apn.StartsWith("#777"))
        {
            if (_strProxy != null && _strProxy.Length > 0)
                return Apn_.APN_CTWAP;
            else return Apn_.APN_CTNET;
        }
        if (apn.StartsWith("ctwap")) return Apn_.APN_CTWAP;
        if (apn.StartsWith("ctnet")) return Apn_.APN_CTNET;
        if (apn.StartsWith("3gwap")) return Apn_.APN_UNI3GWAP;
        if (apn.StartsWith("3gnet")) return Apn_.APN_UNI3GNET;
        else return Apn_.APN_UNKNOWN;
    }

    /**
	 * 获取剩余存储空间为字节
	 */
    public ulong GetStorageRemainning()
    {
        // The byte count comes from the Android bridge unchanged.
        return Android.instance.GetStorageRemainning();
    }
    /**
     * 获取当前存储空间总量
     */
    public ulong GetStorageTotal()
    {
        return Android.instance.GetStorageTotal();
    }
    public void Gc()
    {
        Android.instance.Gc();
    }


    //事件处理
    public bool HandleEvent(uint nID, System.Object oParam, System.Object oSender)
    {
        // Returns false for every event ID and ignores the parameter and sender.
        return false;
    }
    public int GetListenerPriority(uint nID)
    {
        // Every event ID gets priority 0.
        return 0;
    }
    #endregion
}

public class PlatformConst
{
    /// <summary>
    /// The values of PlatformMgr.GetMobileNet.
    /// </summary>
    public enum NetConnect
    {
        /// <summary>
        /// Only the no-network value is mirrored here, as 0.
        /// </summary>
        NO_NET = (int)PlatformMgr.MobileNet_.MobileNet_No,
    }
}
