using UnityEngine;

public delegate void OnMsdkLoginOK();
public delegate void OnMsdkLoginFail(string errMsg);
public delegate void OnMsdkNeedLogin(string param);
public delegate void OnPayFinish();
public delegate void OnPayNeedLogin();

/// <summary>
/// Msdk抽象接口
/// </summary>
public abstract class AMsdkInterface : MonoBehaviour
{
    /// <summary>
    /// 初始化
    /// </summary>
    public abstract bool Init();

    /// <summary>
    /// 自动登录
    /// </summary>
    public abstract void CheckAutoLogin();

    /// <summary>
    /// 登录
    /// 1:QQ登录
    /// 2:微信
    /// </summary>
    /// <param name="loginMode"></param>
    public abstract void Login(int loginMode);

    /// <summary>
    /// 登出
    /// </summary>
    public abstract void Logout();

    /// <summary>
    /// 获取openID
    /// </summary>
    /// <returns></returns>
    public abstract string GetOpenID();

    /// <summary>
    /// 获取token
    /// </summary>
    /// <returns></returns>
    public abstract string GetToken();

    /// <summary>
    /// 获取大账号类型
    /// </summary>
    /// <returns></returns>
    public abstract int GetAuthType();

    /// <summary>
    /// 获取平台ID
    /// </summary>
    /// <returns></returns>
    public abstract int GetPlatformID();

    /// <summary>
    /// 获取渠道ID
    /// </summary>
    /// <returns></returns>
    public abstract string GetResChannelID();

    /// <summary>
    /// 获取登录渠道ID
    /// </summary>
    /// <returns></returns>
    public abstract string GetLoginChannelID();

    /// <summary>
    /// 获取支付结果码
    /// 0为成功
    /// </summary>
    /// <returns></returns>
    public abstract int GetPayResultCode();

    /// <summary>
    /// 获取支付状态
    /// </summary>
    /// <returns> 0: 支付成功 1: 支付失败 2: 支付取消</returns>
    public abstract int GetPayState();

    /// <summary>
    /// 获取到账状态
    /// </summary>
    /// <returns> 1: 沙箱环境 2: 正式回沙箱环境 3: 所有环境 4: 测试环境</returns>
    public abstract int GetProvideState();

    /// <summary>
    /// 获取真实支付钻石
    /// </summary>
    /// <returns></returns>
    public abstract int GetPayRealSaveNum();

    /// <summary>
    /// 支付
    /// </summary>
    /// <returns></returns>
    public abstract bool PayMoney();

    #region 回调接口

    /// <summary>
    /// 登录成功回调
    /// </summary>
    private OnMsdkLoginOK mLoginOK;

    /// <summary>
    /// 登录失败回调
    /// </summary>
    private OnMsdkLoginFail mLoginFail;

    /// <summary>
    /// 需要登录通知回调
    /// </summary>
    private OnMsdkNeedLogin mNeedLogin;

    /// <summary>
    /// 支付回调
    /// </summary>
    private OnPayFinish mOnPayFinish;

    /// <summary>
    /// 支付需要登录回调
    /// </summary>
    private OnPayNeedLogin mOnPayNeedLogin;

    /// <summary>
    /// 设置登录成功回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetOnLoginOK(OnMsdkLoginOK cb)
    {
        // Each setter replaces the previous callback, so there is only one listener per event.
        // Implementations are components; CommunicationFactory adds one to Root.
        mLoginOK = cb;
    }

    /// <summary>
    /// 设置登录失败回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetOnLoginFail(OnMsdkLoginFail cb)
    {
        mLoginFail = cb;
    }

    /// <summary>
    /// 设置需要登录通知回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetOnNeedLogin(OnMsdkNeedLogin cb)
    {
        mNeedLogin = cb;
    }

    /// <summary>
    /// The Call helpers do nothing when no callback is set, so implementations can call them at any
    /// time.
    /// </summary>
    protected void CallLoginOK()
    {
        if (mLoginOK != null)
        {
            mLoginOK();
        }
    }

    protected void CallLoginFail(string errMsg)
    {
        if (mLoginFail != null)
        {
            mLoginFail(errMsg);
        }
    }

    protected void CallNeedLogin(string param)
    {
        TLogHelper.LogError(TLogCategories.NET, "----CallNeedLogin----");
        if (mNeedLogin != null)
        {
            mNeedLogin(param);
        }
    }
    #endregion

    #region 支付回调

    /// <summary>
    /// 设置支付需要登录回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetPayNeedLoginCallBack(OnPayNeedLogin cb)
    {
        mOnPayNeedLogin = cb;
    }

    /// <summary>
    /// 设置支付完成回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetPayFinishCallBack(OnPayFinish cb)
    {
        mOnPayFinish = cb;
    }

    /// <summary>
    /// OnPayFinish takes no arguments, so errMsg is not passed on.
    /// </summary>
    protected void CallPayFinish(string errMsg)
    {
        TLogHelper.LogError(TLogCategories.NET, "----AMsdkInterface:CallPayFinish----");
        if (mOnPayFinish != null)
        {
            mOnPayFinish();
        }
    }

    /// <summary>
    /// OnPayNeedLogin takes no arguments, so param is not passed on.
    /// </summary>
    protected void CallPayNeedLogin(string param)
    {
        TLogHelper.LogError(TLogCategories.NET, "----AMsdkInterface:CallPayNeedLogin----");
        if (mOnPayNeedLogin != null)
        {
            mOnPayNeedLogin();
        }
    }
    #endregion
}
