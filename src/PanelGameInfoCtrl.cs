/*
 * Drives the in-run HUD: the distance score, coin count, coin score multiplier, best distance and
 * the pause button's text. Every value comes from GameInfoData. Start subscribes this panel to
 * four of its events. HandleEvent unboxes each event's first parameter and passes it to one label
 * setter, and OnDestroy detaches the same four events. The pause button toggles GameInfoData's
 * pause state, and this class changes the button text only when the SET_PAUSE event comes back.
 * The Refresh override fills the best-distance label from saved game data.
 */
using UnityEngine;

public class PanelGameInfoCtrl : BaseUI, IEventListener
{
	public UILabel lblMaxHeightScore;  // 最高記錄
	public UILabel lblCoinScoreRatio;	// 獎勵系數
	public UILabel lblCoinCount;		// 金幣數
	public UILabel lblRaceDistance;		// 跑動距離
	public UILabel lblPause;			// 暫停鍵
	public GameObject objPause; 		// 暫停鍵按鈕


	/// <summary>
	/// Each null check only logs and Awake carries on, so the click hookup below still runs when
	/// objPause is unset.
	/// </summary>
	void Awake ()
	{
		if (null == lblMaxHeightScore) {
			Log.LogError ("PanelGameInfoCtrl::Awake->lblMaxHeightScore is null");
		}
		if (null == lblCoinScoreRatio) {
			Log.LogError ("PanelGameInfoCtrl::Awake->lblCoinScoreRatio is null");
		}
		if (null == lblRaceDistance) {
			Log.LogError ("PanelGameInfoCtrl::Awake->lblRaceDistance is null");
		}
		if (null == lblPause) {
			Log.LogError ("PanelGameInfoCtrl::Awake->lblPause is null");
		}
		if (null == objPause) {
			Log.LogError ("PanelGameInfoCtrl::Awake->objPause is null");
		}
		if (null == lblCoinCount) {
			Log.LogError ("PanelGameInfoCtrl::Awake->lblCoinCount is null");
		}

		UIEventListener.Get (objPause).onClick = OnBtnPauseClick;

	}

	void Start ()
	{
		if (GameInfoData.isValid) {
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_MUTI_RACE_DISTANCE);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_SET_PAUSE);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_MUTI_COIN_SCORE);
		}
		// Fills the multiplier label straight away from DoubleScoreProportion, so it shows a value
		// before any MUTI_COIN_SCORE event arrives; this line sits outside the isValid guard.
		SetCoinScoreRatio (GameInfoData.instance.DoubleScoreProportion);
	}

	void OnDestroy ()
	{
		if (GameInfoData.isValid) {
			GameInfoData.instance.DetachListenerNow (this, CommDef.EVENT_GAME_INFO_MUTI_RACE_DISTANCE);
			GameInfoData.instance.DetachListenerNow (this, CommDef.EVENT_GAME_INFO_SET_PAUSE);
			GameInfoData.instance.DetachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT);
			GameInfoData.instance.DetachListenerNow (this, CommDef.EVENT_GAME_INFO_MUTI_COIN_SCORE);
		}
	}

	public int GetListenerPriority (uint evtId)
	{
		return 0;
	}

	/// <summary>
	/// Each cast unboxes param01, so the sender must box exactly the float, bool or uint named here
	/// or the cast throws InvalidCastException. Returns false for every event.
	/// </summary>
	public bool HandleEvent (uint evtID, object param01, object param02)
	{
		switch (evtID) {
		case CommDef.EVENT_GAME_INFO_MUTI_RACE_DISTANCE:
			{
				SetRaceDistance ((float)param01);
				break;
			}
		case CommDef.EVENT_GAME_INFO_SET_PAUSE:
			{
				GamePause ((bool)param01);
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT:
			{
				SetCoinCount ((uint)param01);
				break;
			}
		case CommDef.EVENT_GAME_INFO_MUTI_COIN_SCORE:
			{
				UnityEngine.Debug.Log (param01);
				SetCoinScoreRatio ((float)param01);
				break;
			}
		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// Only the pause state is switched here; the label follows once GameInfoData raises SET_PAUSE.
	/// </summary>
	void OnBtnPauseClick (GameObject btnObj)
	{
		if (GameInfoData.instance.isPaused) {
			GameInfoData.instance.SetResume (true);
		} else {
			GameInfoData.instance.SetPause ();

		}
	}

	/// <summary>
	/// paused true means the game is paused, so the button offers "Play".
	/// </summary>
	void GamePause (bool paused)
	{
		if (paused) {
			SetPauseText ("Play");
		} else {
			SetPauseText ("Pause");
		}
	}
		
	void SetPauseText (string text)
	{
		lblPause.text = text;
	}

	void SetMaxHeightScore (int score)
	{
		lblMaxHeightScore.text = score.ToString ();
	}

	void SetCoinCount (uint coinCount)
	{
		lblCoinCount.text = coinCount.ToString ();
	}

	public override void Refresh ()
	{
		base.Refresh ();
		SetMaxHeightScore (GameInfoData.instance.gameDataManager.gameData.DistanceTotal);
	}

	/// <summary>
	/// The uint cast drops the fraction, so a ratio of 2.0 shows X2 and 1.5 shows X1.
	/// </summary>
	void SetCoinScoreRatio (float muti)
	{
		lblCoinScoreRatio.text = "X" + (uint)(muti);
	}

	/// <summary>
	/// The label shows GameInfoData's result score rather than the event value, cut to a whole
	/// number: a score of 1234.7 reads 1234.
	/// </summary>
	void SetRaceDistance (float distance)
	{
		lblRaceDistance.text = "" + (uint)(GameInfoData.instance.GetResultScore ());
	}
	/// <summary>
	/// This is the name the menu and result panels pass to WindowMgr.Show and Hide as
	/// PanelGameInfo.
	/// </summary>
	public override  string GetName ()
	{
		return "PanelGameInfo";
	}
}
