/*
 * Hands payment to the MSDK interface and turns the SDK's result into a call to the success or
 * failure callback. PayMoney registers OnPayFinish and OnPayNeedLogin with the SDK before it
 * starts the payment. The callbacks stored by SetDelegate at the moment a result arrives are the
 * ones invoked. OnPayFinish reads the result code, the saved amount and the pay state back from
 * the SDK and maps them to a PAY_FAILE_CODE or to a success with the amount.
 */
using UnityEngine;

public class MsdkPaySuit : IPaySuit
{
    public PayMoneySuccess m_on_pay_suc;
    public PayMoneyFail m_on_pay_faile;
    public MsdkPaySuit()
    {
    }
    public bool Init()
    {
        return true;
    }

    public void SetDelegate(PayMoneySuccess suc, PayMoneyFail fail)
    {
        m_on_pay_suc = suc;
        m_on_pay_faile = fail;
    }

    public bool PayMoney()
    {
        // No null check is made here, so PayMoney needs GetMsdk to return an interface; the bool
        // returned is the SDK's own.
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        kmsdk.SetPayFinishCallBack(this.OnPayFinish);
        kmsdk.SetPayNeedLoginCallBack(this.OnPayNeedLogin);
        return kmsdk.PayMoney();
    }
    public void OnPayFinish()
    {
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        int payResultCode = kmsdk.GetPayResultCode();
        int realSaveNum = kmsdk.GetPayRealSaveNum();
        // The result code is checked first, and payState is read only when that code is 0. For
        // example, code 0 with state 0 reports success with realSaveNum, while code 2 reports a
        // cancel whatever the state.
        int payState = kmsdk.GetPayState();
        //先判断平台流程结果
        switch(payResultCode)
        {
            //平台异常
            case -1:
                if (m_on_pay_faile != null)
                {
                    m_on_pay_faile(PAY_FAILE_CODE.PAYFAILE_ERROR);
                }
                break;

            //支付正常返回
            case 0:
                {
                    // A pay state other than -1, 0, 1 or 2 matches no case, so neither callback
                    // fires.
                    switch(payState)
                    {
                        //支付异常（支付失败，网络异常等）
                        case -1:
                        // States -1 and 2 both map to PAYFAILE_PAYERROR.
                        case 2:
                            if (m_on_pay_faile != null)
                            {
                                m_on_pay_faile(PAY_FAILE_CODE.PAYFAILE_PAYERROR);
                            }
                            break;

                        //支付成功
                        case 0:
                            if (m_on_pay_suc != null)
                            {
                                m_on_pay_suc(realSaveNum);
                            }
                            break;

                        //用户取消
                        case 1:
                            if (m_on_pay_faile != null)
                            {
                                m_on_pay_faile(PAY_FAILE_CODE.PAYFAILE_CANCLE);
                            }
                            break;
                    }
                }
                break;

            //取消支付API返回
            case 2:
                if (m_on_pay_faile != null)
                {
                    m_on_pay_faile(PAY_FAILE_CODE.PAYFAILE_CANCLE);
                }
                break;

            //错误码(参数不合法)
            case 3:
                if (m_on_pay_faile != null)
                {
                    m_on_pay_faile(PAY_FAILE_CODE.PAYFAILE_PARAMERROR);
                }
                break;

            // Any other result code is dropped, and no callback fires.
            default:
                break;
        }
    
    }
    public void OnPayNeedLogin()
    {
        Log.LogPrint("----MsdkPaySuit:OnPayNeedLogin----");
        AMsdkInterface kmsdk = CommunicationFactory.GetMsdk();
        // A login request raised during payment starts Login(1) directly; the payment is not
        // retried here.
        kmsdk.Login(1);
    }
   
}
