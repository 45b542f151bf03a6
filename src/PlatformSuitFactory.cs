/*
 * Lazily creates one MSDK login suit and one MSDK pay suit, caches each in a static field and
 * returns it on every later call, so all callers share each suit and its delegates.
 */
using UnityEngine;


//登入平台抽象
public class PlatformSuitFactory
{
    static ILoginSuit m_login_suit = null;
    public static ILoginSuit GetLoginSuit()
    {
        if (m_login_suit != null)
        {
            return m_login_suit;
        }
        m_login_suit = new MsdkLoginSuit();
        return m_login_suit;
    }

    static IPaySuit m_pay_suit = null;
    public static IPaySuit GetPaySuit()
    {
        if (m_pay_suit == null)
        {
            m_pay_suit = new MsdkPaySuit();
        }
        return m_pay_suit;
    }

}
