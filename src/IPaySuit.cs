/// <summary>
/// SetDelegate gives an IPaySuit the two callbacks for a payment's outcome: success gets
/// realSaveNum, failure one PAY_FAILE_CODE.
/// </summary>
public enum PAY_FAILE_CODE
{
    PAYFAILE_ERROR,
    PAYFAILE_PAYERROR,
    PAYFAILE_CANCLE,
    PAYFAILE_PARAMERROR,
}

public delegate void PayMoneySuccess(int realSaveNum);
public delegate void PayMoneyFail(PAY_FAILE_CODE pay_faile);

/// <summary>
/// A platform's payment.
/// </summary>
public interface IPaySuit
{
    bool Init();
    bool PayMoney();
    void SetDelegate(PayMoneySuccess suc, PayMoneyFail fail);
}
