/*
 * Shows the end-of-run result. Refresh hides the menu and HUD panels and writes this run's score
 * and coin count. Back resets the game and closes the panel, and restart also starts a new run.
 */
using UnityEngine;
using UnityEngine.UI;

// 游戏结束界面
public class PanelJieSuanMenuCtrl : BaseUI
{
	public GameObject btnBack;  // 返回按钮
	public GameObject btnRestart;  // 重玩按钮
	public UILabel lblThisDistance;  // 本次距离
	public UILabel lblCoinCount;	// 金币个数

	#region GFXModule plugin4 methods
	public override  string GetName ()
	{
		return "PanelJieSuanMenu";
	}
	#endregion

	void Awake ()
	{
		if (null == btnRestart) {
			Log.LogError ("PanelGameDieMenuCtrl::Awake->btnRestart is null");
		}

		UIEventListener.Get (btnRestart).onClick = OnBtnRestartClick;
		UIEventListener.Get (btnBack).onClick = OnBtnBackClick;
			
	}

	void OnBtnBackClick (GameObject btnObj)
	{

		GameCtrl.Instance.GameReset ();
		WindowMgr.instance.Hide (this);
	}
	void OnBtnRestartClick (GameObject btnObj)
	{

		// Reset comes before GameStart, so the new run begins after the previous run's state is
		// reset.
		GameCtrl.Instance.GameReset ();
		GameCtrl.Instance.GameStart ();
		WindowMgr.instance.Hide (this);
	}

	public override  void Refresh ()
	{
		WindowMgr.instance.Hide ("PanelGameMenu");
		WindowMgr.instance.Hide ("PanelGameInfo");

		if (null != lblThisDistance) {
			// The int cast truncates, so a score of 987.6 shows 987.
			lblThisDistance.text = "" +(int)GameInfoData.instance.GetResultScore ();
		}

		if (null != lblCoinCount) {
			lblCoinCount.text = "" + (int)GameInfoData.instance.CoinNum;
		}
	}
		
}
