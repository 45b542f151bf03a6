/*
 * Abstract pay suit whose Init and PayMoney report success without doing any work, while
 * SetDelegate just stores the two result callbacks.
 */
using UnityEngine;

//支付平台抽象
public abstract class AMsdkPaySuit : IPaySuit
{
    public PayMoneySuccess OnPayMoneySuccess;
    public PayMoneyFail OnPayMoneyFail;
    protected AMsdkPaySuit()
    { 
    }
    public bool Init()
    {
        return true;
    }

    public bool PayMoney()
    {
        return true;
    }

    public void SetDelegate(PayMoneySuccess suc, PayMoneyFail fail)
    {
        OnPayMoneySuccess = suc;
        OnPayMoneyFail = fail;
    }
}
