/*
 * Login suit backed by the MSDK interface from CommunicationFactory. Login registers three
 * callbacks on that interface and then asks it to check for an automatic login. The SDK's replies
 * come back through OnLoginOK, OnNeedLogin and OnLoginFail, and the first and last of these
 * forward to the delegates stored by SetDelegate. The m_bLogin flag records a successful login and
 * is cleared on failure, logout or a need-login reply. The open ID, token, platform ID and channel
 * getters fetch the interface again on every call and return a fallback (empty string, 0 or "0")
 * when it is missing.
 */
using UnityEngine;

public class MsdkLoginSuit : ILoginSuit, IMsdkLoginSuit
{
    LoginOK m_onLoginOK;
    LoginFail m_onLoginFail;
    /// <summary>
    /// Set only by OnLoginOK; OnNeedLogin and OnBtnLoginClick read it to choose between starting
    /// Login(1) and re-checking automatic login.
    /// </summary>
    bool m_bLogin = false;

    public MsdkLoginSuit()
    {

    }
    public bool Init()
    {
        return true;
    }
    public bool Login()
    {
        Log.LogPrint("PAYTest:Login->(null == communication)");
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:InitView->(null == communication)");
            return false;
        }
        // Callbacks are registered before CheckAutoLogin so that a reply to that check can reach
        // this object.
        kmsdk.SetOnLoginOK(OnLoginOK);
        kmsdk.SetOnNeedLogin(OnNeedLogin);
        kmsdk.SetOnLoginFail(OnLoginFail);
        kmsdk.CheckAutoLogin();
        return true;
    }
    void OnNeedLogin(string msg)
    {
        Log.LogPrint("MsdkLoginSuit:OnNeedLogin->(null == communication)");
        // Only a session that had logged in triggers a new Login(1). Because the flag is cleared
        // first, a second need-login reply does not repeat the call, and before any successful
        // login the reply is only logged.
        if (m_bLogin)
        {
            m_bLogin = false;
            AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
            if (null != kmsdk)
            {
                kmsdk.Login(1);
            }
        }
    }

    void OnLoginOK()
    {
        Log.LogPrint("MsdkLoginSuit:OnLoginOK->(null == communication)");
        // The flag is set before the delegate runs, so the delegate sees the suit as logged in.
        m_bLogin = true;
        // The suit passes itself; PlatformMgr casts this argument to IMsdkLoginSuit to read the
        // platform ID, auth type, open ID and token.
        if (m_onLoginOK != null)
            m_onLoginOK(this);
    }

    void OnLoginFail(string msg)
    {
        Log.LogPrint("MsdkLoginSuit:OnLoginFail->(null == communication)");
        // Clearing the flag means a later need-login reply will not start an explicit login.
        m_bLogin = false;
        if (m_onLoginFail != null)
            m_onLoginFail(this, msg);
    }

    public void SetDelegate(LoginOK onLoginOK, LoginFail onLoginFail)
    {
        m_onLoginOK = onLoginOK;
        m_onLoginFail = onLoginFail;
    }
    public string GetOpenID()
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:GetOpenID->(null == communication)");
            return string.Empty;
        }

        return kmsdk.GetOpenID();
    }

    public string GetToken()
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:GetToken->(null == communication)");
            return string.Empty;
        }
        return kmsdk.GetToken();
    }

    public int GetPlatformID()
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:GetPlatformID->(null == communication)");
            return 0;
        }
        return kmsdk.GetPlatformID();
    }

    public void Logout()
    {
        // The flag is cleared even when the SDK is missing, so a later need-login reply will not
        // re-login.
        m_bLogin = false;
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:Logout->(null == communication)");
            return;
        }
        kmsdk.Logout();
    }

    public int GetAuthType()
    {
        // A constant is returned without asking the SDK; PlatformMgr passes it to
        // TGCPInterface.CreateAndInit as the auth type.
        return 3;
    }

    public string GetResChannelID()
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:GetResChannelID->(null == communication)");
            // The channel getters fall back to the string "0", not an empty string, when the SDK
            // is missing.
            return "0";
        }
        return kmsdk.GetResChannelID();
    }

    public string GetLoginChannelID()
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:GetLoginChannelID->(null == communication)");
            return "0";
        }
        return kmsdk.GetLoginChannelID();
    }

    /// <summary>
    /// After a successful login it re-checks automatic login; otherwise it starts Login(1).
    /// </summary>
    void OnBtnLoginClick(GameObject btn)
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        if (null == kmsdk)
        {
            Log.LogError("MsdkLoginSuit:OnBtnLoginClick->(null == communication)");
            return;
        }
        if (m_bLogin)
        {
            kmsdk.CheckAutoLogin();
        }
        else
        {
            kmsdk.Login(1);
        }
    }
}
