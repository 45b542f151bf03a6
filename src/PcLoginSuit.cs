/*
 * Login suit stub that uses no SDK: Init and Login report success, SetDelegate discards the
 * callbacks, and the getters return fixed values such as the token "test" and the channel "1".
 */
using UnityEngine;

public class PcLoginSuit : ILoginSuit, IMsdkLoginSuit
{
    public PcLoginSuit()
    { 
    }

    public bool Init()
    {
        return true;
    }

    public bool Login()
    {
        return true;
    }

    public void SetDelegate(LoginOK onLoginOK, LoginFail onLoginFail)
    { 
    }
    public string GetOpenID()
    {
        return string.Empty;
    }

    public string GetToken()
    {
        return "test";
    }

    public int GetAuthType()
    {
        return 0;
    }

    public int GetPlatformID()
    {
        return 0;
    }

    public string GetResChannelID()
    {
        return "1";
    }

    public string GetLoginChannelID()
    {
        return "1";
    }

    public void Logout()
    {
    }

    void OnBtnLoginClick(GameObject btn)
    {
    }
}
