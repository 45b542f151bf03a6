/*
 * Runs the main menu. The arrow buttons call GameCtrl's CreateLeftHero or CreateRightHero, and the
 * shop button swaps this menu for PanelshangdianMenu. The start button either opens PanelBuyHero
 * or starts a run. Refresh shows the saved coin total and hides the in-run HUD panel.
 */
using UnityEngine;

// 主页UI的ctrl
public class PanelGameMenuCtrl : BaseUI
{
	public GameObject right_button;  // 右箭头
	public GameObject left_button;  	// 左箭头
	public GameObject btnStart; 	// 开始按钮
	public GameObject btnShangdian;  // 商店
	public UILabel lblCoinCount;  	// 金币个数


	void Awake ()
	{
		if (null == lblCoinCount) {
			Log.LogError ("PanelGameInfoCtrl::Awake->lblCoinCount is null");
		}
		if (null == btnStart) {
			Log.LogError ("PanelGameMenuCtrl::Awake->btnStart is null");
		}

		UIEventListener.Get (btnStart).onClick = OnBtnStartClick;
		UIEventListener.Get (btnShangdian).onClick = OnBtnShangDianClick;
		UIEventListener.Get (left_button).onClick = OnBtnLeftClick;
		UIEventListener.Get (right_button).onClick = OnBtnRightClick;
	}

	public int GetListenerPriority (uint evtId)
	{
		return 0;
	}
	void OnBtnLeftClick (GameObject btnObj)
	{
		GameCtrl.Instance.CreateLeftHero ();
	}

	void OnBtnRightClick (GameObject btnObj)
	{
		GameCtrl.Instance.CreateRightHero ();
	}

	/// <summary>
	/// Heroes 2 to 5 need their owned flag set in saved data; any other number, such as 1, starts
	/// at once. Example: curCharacter 3 with haveCharecter003 false opens PanelBuyHero and no run
	/// starts.
	/// </summary>
	void OnBtnStartClick (GameObject btnObj)
	{

		int curCharacter = GameCtrl.Instance.curCharacter;

		if (curCharacter == 2 && GameInfoData.instance.gameDataManager.gameData.haveCharecter002 == false) {
			WindowMgr.instance.Show ("PanelBuyHero");
		} else if (curCharacter == 3 && GameInfoData.instance.gameDataManager.gameData.haveCharecter003 == false) {
			WindowMgr.instance.Show ("PanelBuyHero");
		} else if (curCharacter == 4 && GameInfoData.instance.gameDataManager.gameData.haveCharecter004 == false) {
			WindowMgr.instance.Show ("PanelBuyHero");
		} else if (curCharacter == 5 && GameInfoData.instance.gameDataManager.gameData.haveCharecter005 == false) {
			WindowMgr.instance.Show ("PanelBuyHero");
		} else {
			// The run is started first, then this menu is hidden and the HUD panel shown in its
			// place.
			GameCtrl.Instance.GameStart ();
			WindowMgr.instance.Hide (this);
			WindowMgr.instance.Show ("PanelGameInfo");
		}
	}
		
	void OnBtnShangDianClick (GameObject btnObj)
	{
		WindowMgr.instance.Hide (this);
		WindowMgr.instance.Show ("PanelshangdianMenu");
	}

	public override  string GetName ()
	{
		return "PanelGameMenu";
	}

	void SetCoinCount (int count)
	{
		lblCoinCount.text = count.ToString ();

		Debug.Log (lblCoinCount.text);

	}
		
	public override  void Refresh ()
	{
		base.Refresh ();

		SetCoinCount (GameInfoData.instance.gameDataManager.gameData.money);

		// Hiding the HUD here keeps it off screen when the player comes back to the menu after a
		// run.
		WindowMgr.instance.Hide ("PanelGameInfo");

	}
}
