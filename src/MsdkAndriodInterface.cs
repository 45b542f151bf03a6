/*
 * Implements the abstract SDK interface on Android by calling Java methods and reading Java static
 * fields on the current Unity activity. Init must run first, since every other call dereferences
 * jo; CommunicationFactory calls it when it adds the component. Login and payment results arrive
 * later as messages to the On* handlers, which forward them to the callbacks registered on the
 * base class.
 */
using UnityEngine;

/// <summary>
/// 平台系统接口
/// </summary>
#region AMsdkInterface

public class MsdkAndriodInterface : AMsdkInterface
{

    #region 数据成员

    private AndroidJavaClass jc;

    private AndroidJavaObject jo;
    #endregion

    public override bool Init()
    {
        TLogHelper.LogError(TLogCategories.NET, "MsdkAndriodInterface.Init:OK!");

        if (null == jc)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        }

        if (null == jc)
        {
            Debug.LogError("Platform_Android: no jc!");
            return false;
        }

        if (null == jo)
        {
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.Init:OK!");

        return true;
    }

    public override void CheckAutoLogin()
    {
        TLogHelper.LogError(TLogCategories.NET, "MsdkAndriodInterface.CheckAutoLogin: .");
        jo.Call("CheckAutoLogin");
        TLogHelper.LogError(TLogCategories.NET,"PAYTest.CheckAutoLogin: .");
    }

    public override void Login(int loginMode)
    {
        TLogHelper.LogError(TLogCategories.NET, "MsdkAndriodInterface.Login: loginMode=" + loginMode);
        jo.Call("Login", loginMode);
    }

    public override void Logout()
    {
        TLogHelper.LogError(TLogCategories.NET, "MsdkAndriodInterface.Logout");
        jo.Call("Logout");
    }

    public override string GetOpenID()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetOpenID");
        // OpenID and token are static fields read from the Java class of the activity object, not
        // method calls, so they hold whatever the Java side last stored.
        return jo.GetStatic<string>("openId");
    }

    public override string GetToken()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetToken");
        return jo.GetStatic<string>("qqToken");
    }

    /// <summary>
    /// Fixed value; no Java call is made.
    /// </summary>
    public override int GetAuthType()
    {
        return 3;
    }

    public override int GetPlatformID()
    {
        return 101;
    }

    public override string GetResChannelID()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetResChannelID");
        string channelStr = jo.Call<string>("GetResChannelID");
        // A null channel from Java falls back to "1".
        return channelStr == null ? "1" : channelStr;
    }

    public override string GetLoginChannelID()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetLoginChannelID");
        string channelStr = jo.Call<string>("GetLoginChannelID");
        return channelStr == null ? "1" : channelStr;
    }

    public override int GetPayResultCode()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetPayResultCode");
        // Each pay getter reads a Java static field on every call; nothing is cached here.
        return jo.GetStatic<int>("payResultCode");
    }

    public override int GetPayState()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetPayState");
        return jo.GetStatic<int>("payState");
    }

    public override int GetProvideState()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetProvideState");
        return jo.GetStatic<int>("payProvideState");
    }

    public override int GetPayRealSaveNum()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.GetPayState");
        return jo.GetStatic<int>("payState");
    }

    /// <summary>
    /// Returns the boolean from the Java method PayMoneyToGame; the pay result fields above hold
    /// whatever the Java side last stored.
    /// </summary>
    public override bool PayMoney()
    {
        TLogHelper.Log(TLogCategories.NET, "MsdkAndriodInterface.PayMoney");
        return jo.Call<bool>("PayMoneyToGame");
    }

    // The SDK's answers: messages it sends to the Root object, which holds this component.
    void OnSdkLoginOK(string msg)
    {
        // The message text is ignored on success; the failure and need-login handlers pass it on
        // unchanged.
        CallLoginOK();
    }

    void OnSdkLoginFail(string msg)
    {
        CallLoginFail(msg);
    }

    void OnSdkNeedLogin(string msg)
    {
        CallNeedLogin(msg);
    }

    void OnSdkPayFinish(string msg)
    {
        // The text reaches CallPayFinish, but the registered OnPayFinish callback takes no
        // arguments.
        CallPayFinish(msg);
    }

    void OnSdkPayNeedLogin(string msg)
    {
        CallPayNeedLogin(msg);
    }

}
#endregion
