/*
 * Tests login and payment. The button logs in with argument 1 through the object from
 * CommunicationFactory.GetMsdk. On success the platform login suit logs in and a pay suit is asked
 * to pay. Every outcome is only written to the error log.
 */
using UnityEngine;

// UI的ctrl
public class PanelPayTest : BaseUI
{
	public GameObject btnRestart;

	#region GFXModule plugin4 methods
	public override  string GetName ()
	{
		return "paytest";
	}
	#endregion

	void Awake ()
	{
		if (null == btnRestart) {
			Log.LogError ("PanelGameOverCtrl::Awake->btnRestart is null");
		}

		UIEventListener.Get (btnRestart).onClick = OnBtnRestartClick;
	}

	void OnBtnRestartClick (GameObject btnObj)
	{
		// Both callbacks are set before Login is called, so they are in place whenever the SDK
		// reports back.
		var sdk = CommunicationFactory.GetMsdk ();
		sdk.SetOnLoginOK (OnMsdkLoginOK);
		sdk.SetOnLoginFail (OnMsdkLoginFail);
		sdk.Login (1);
		Log.LogError ("------PayTest: login -----");
	}

	#region Pay && Login
	/// <summary>
	/// Runs the same pay steps as OnMsdkLoginOK, taking an ILoginSuit instead.
	/// </summary>
	public void LoginOK (ILoginSuit suit)
	{
		Log.LogError ("---------PayTest: pay---------");
		var paySutie = PlatformSuitFactory.GetPaySuit ();
		paySutie.SetDelegate (PayMoneySuccess, PayMoneyFail);
		paySutie.PayMoney ();
	}

	public void LoginFail (ILoginSuit suit, string msg)
	{
		Log.LogError ("----PayTest:LoginFail----");
	}

	public void PayMoneySuccess (int money)
	{
		Log.LogError ("----PayTest:PayMoneySuccess----");
	}

	public void PayMoneyFail (PAY_FAILE_CODE code)
	{
		Log.LogError ("----PayTest:PayMoneyFail----");
	}

	public void OnMsdkLoginOK ()
	{
		// The platform's login suit takes the SDK's callbacks back and gets this login too.
		PlatformSuitFactory.GetLoginSuit ().Login ();
		Log.LogError ("---------PayTest: pay---------");
		// PayMoney reports through the two delegates set just before it.
		var paySutie = PlatformSuitFactory.GetPaySuit ();
		paySutie.SetDelegate (PayMoneySuccess, PayMoneyFail);
		paySutie.PayMoney ();
		Log.LogError ("----PayTest:OnMsdkLoginOK----");
	}

	public void OnMsdkLoginFail (string msg)
	{
		Log.LogError ("----PayTest:OnMsdkLoginFail----");
	}
	#endregion
}
