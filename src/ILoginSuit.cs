public delegate void LoginOK(ILoginSuit suit);
public delegate void LoginFail(ILoginSuit suit, string msg);

/// <summary>
/// A platform's login.
/// </summary>
public interface ILoginSuit
{
    bool Init();
    bool Login();
    void SetDelegate(LoginOK onLoginOK, LoginFail onLoginFail);
    void Logout();
    string GetResChannelID();
    string GetLoginChannelID();
}

/// <summary>
/// What TGCP needs from a login through the SDK.
/// </summary>
public interface IMsdkLoginSuit
{
    string GetOpenID();
    string GetToken();
    int GetAuthType();
    int GetPlatformID();
}
