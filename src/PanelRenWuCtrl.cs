/*
 * Tracks a chain of thirty tasks, numbered by the saved nowTaskNum. HandleEvent counts item
 * pickups, jumps and slides in private counters, and coin totals in saved game data. On every
 * scene change ShowRenWu copies nowTaskNum into curLevel and shows that task's text for 1.5
 * seconds. Each frame, Update runs the check for curLevel while it still equals nowTaskNum. A met
 * task shows its finish text, raises nowTaskNum by one, clears allCount or allUsedCount if the
 * task used it, and saves. Because curLevel only moves in ShowRenWu, at most one task can finish
 * between scene changes.
 */
using UnityEngine;

// 任务窗口的ctrl
public class PanelRenWuCtrl : BaseUI, IEventListener
{
	public GameObject ui;
	public UILabel label;
	public GameDataManager gdm;
	/// <summary>
	/// These counters are private and nothing here resets them, so each one counts every event
	/// since this component was created, across runs.
	/// </summary>
	private uint itemFly, car, itemMagnet, bigJumpFly, doubleScoreFly, huDunFly, jump, down;

	/// <summary>
	/// gdm must be assigned, since Update reads gdm.gameData every frame; these checks only log.
	/// </summary>
	void Awake ()
	{
		Debug.Log ("(null == gdm)");
		if (null == gdm) {
			Log.LogError ("PanelGameInfoCtrl::Awake->gdm is null");
		}
		if (null == ui) {
			Log.LogError ("PanelGameInfoCtrl::Awake->ui is null");
		}
		if (null == label) {
			Log.LogError ("PanelGameInfoCtrl::Awake->label is null");
		}
	}

	/// <summary>
	/// Subscribes to eight GameInfoData events for items and coins and three GameLogic events for
	/// jumps, slides and scene changes. Each source is guarded on its own, and OnDestroy detaches
	/// the same eleven.
	/// </summary>
	void Start ()
	{
		if (GameInfoData.isValid) {
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_FLY);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_CAR);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_MAGNET);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_BIG_JUMP_FLY);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_DOUBLE_SCORE_FLY);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_HUDUN_FLY);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT);
			GameInfoData.instance.AttachListenerNow (this, CommDef.EVENT_GAME_INFO_USED_COIN_COUNT);
		}
		if (GameLogic.HasInstance) {
			GameLogic.Instance.AttachListenerNow (this, CommDef.EVENT_GAME_LOGIC_PLAYER_JUMP_COUNT);
			GameLogic.Instance.AttachListenerNow (this, CommDef.EVENT_GAME_LOGIC_PLAYER_DOWN_COUNT);
			GameLogic.Instance.AttachListenerNow (this, CommDef.EVENT_LOGIC_CHANGE_SCENE);
		}
	}

	void OnDestroy ()
	{
		if (GameInfoData.isValid) {
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_FLY);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_CAR);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_MAGNET);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_BIG_JUMP_FLY);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_DOUBLE_SCORE_FLY);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_HUDUN_FLY);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT);
			GameInfoData.instance.DetachListener (this, CommDef.EVENT_GAME_INFO_USED_COIN_COUNT);
		}
		if (GameLogic.HasInstance) {
			GameLogic.Instance.DetachListener (this, CommDef.EVENT_GAME_LOGIC_PLAYER_JUMP_COUNT);
			GameLogic.Instance.DetachListener (this, CommDef.EVENT_GAME_LOGIC_PLAYER_DOWN_COUNT);
			GameLogic.Instance.DetachListener (this, CommDef.EVENT_LOGIC_CHANGE_SCENE);
		}
	}

	public int GetListenerPriority (uint evtId)
	{
		return 0;
	}

	/// <summary>
	/// Item events only increment their counters, and the coin events change saved totals only
	/// while a coin task is current. USED_COIN_COUNT must carry a boxed uint. Returns false for
	/// every event.
	/// </summary>
	public bool HandleEvent (uint evtID, object param01, object param02)
	{
		switch (evtID) {
		case CommDef.EVENT_GAME_INFO_ADD_CAPSULE_FLY:
			{
				GetItemFly ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_CAPSULE_CAR:
			{
				GetItemCar ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_CAPSULE_MAGNET:
			{
				GetItemMagnet ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_CAPSULE_BIG_JUMP_FLY:
			{
				GetBigJumpFly ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_CAPSULE_DOUBLE_SCORE_FLY:
			{
				GetDoubleScoreFly ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_CAPSULE_HUDUN_FLY:
			{
				GetHuDunFly ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT:
			{
				GetRenWuCoin ();
				break;
			}
		case CommDef.EVENT_GAME_LOGIC_PLAYER_JUMP_COUNT:
			{
				jump++;
				break;
			}		
		case CommDef.EVENT_GAME_LOGIC_PLAYER_DOWN_COUNT:
			{
				down++;
				break;
			}
		// A scene change is the only point where curLevel is reloaded, so it is also what lets
		// Update's checks run again after a task finishes.
		case CommDef.EVENT_LOGIC_CHANGE_SCENE:
			{
				Debug.Log ("ShowRenWu ();");
				ShowRenWu ();
				break;
			}
		case CommDef.EVENT_GAME_INFO_USED_COIN_COUNT:
			{
				GetRenWuUsedCoin ((uint)param01);
				break;
			}
		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// Deactivating ui is what closes the task banner; Update calls this when the 1.5-second timer
	/// runs out.
	/// </summary>
	public override  void OnHide ()
	{
		base.OnHide ();
		Debug.Log ("on hide");
		ui.gameObject.SetActive (false);
	}

	/// <summary>
	/// mNeedHide and timeCount drive the banner's auto-hide. curLevel is the task being shown and
	/// checked, and it stays 0 until the first ShowRenWu.
	/// </summary>
	bool mNeedHide;
	float timeCount;
	uint curLevel;

	/// <summary>
	/// Each call arms a fresh 1.5-second timer, so a later call restarts it. For nowTaskNum 30 or
	/// higher no case matches, and the banner shows with whatever text the label already had.
	/// </summary>
	public void ShowRenWu ()
	{
		Debug.Log ("showrenwu");
		curLevel = gdm.gameData.nowTaskNum;
		mNeedHide = true;
		timeCount = 1.5f;
		ui.gameObject.SetActive (true);
		switch (curLevel) {
		case 0:
			label.text = "任务1: 收集500个金币";
			break;
		case 1:
			label.text = "任务2: 一局游戏得分超过1500分";
			break;
		case 2:
			label.text = "任务3: 使用2次红葫芦";
			break;
		case 3:
			label.text = "任务4: 单次跑步收集300个金币";
			break;
		case 4:
			label.text = "任务5: 单局游戏内跳跃20次";
			break;
		case 5:
			label.text = "任务6: 单局游戏内下滑25次";
			break;
		case 6:
			label.text = "任务7: 使用2次蛤蟆跳 ";
			break;
		case 7:
			label.text = "任务8: 单次跑步超过3000分。";
			break;
		case 8:
			label.text = "任务9: 消费2000金币 ";
			break;
		case 9:
			label.text = "任务10: 使用2次芭蕉扇";
			break;
		case 10:
			label.text = "任务11: 在一次奔跑中收集750个金币";
			break;
		case 11:
			label.text = "任务12: 收集2500个金币";
			break;
		case 12:
			label.text = "任务13: 单次跑步超过6000分";
			break;
		case 13:
			label.text = "任务14: 购买一个神秘盒子";
			break;
		case 14:
			label.text = "任务15: 使用3次变身术";
			break;
		case 15:
			label.text = "任务16: 单次跑步超过20000分";
			break;
		case 16:
			label.text = "任务17: 使用5次红葫芦";
			break;
		case 17:
			label.text = "任务18: 消费4000金币 ";
			break;
		case 18:
			label.text = "任务19: 收集5000个金币";
			break;
		case 19:
			label.text = "任务20: 购买5个神秘盒子";
			break;
		case 20:
			label.text = "任务21: 使用5次蛤蟆跳";
			break;
		case 21:
			label.text = "任务22: 跑步过程中跳起来50次";
			break;
		case 22:
			label.text = "任务23: 单局游戏内下滑50次";
			break;
		case 23:
			label.text = "任务24: 消费8000金币";
			break;
		case 24:
			label.text = "任务25: 使用5次芭蕉扇";
			break;
		case 25:
			label.text = "任务26: 单次跑步超过50000分";
			break;
		case 26:
			label.text = "任务27: 使用6次变身术";
			break;
		case 27:
			label.text = "任务28: 收集15000个金币";
			break;
		case 28:
			label.text = "任务29: 消费20000金币";
			break;
		case 29:
			label.text = "任务30: 单次跑步超过250000分";
			break;
		default:
			break;
		}


	}

	/// <summary>
	/// Uses curLevel, which still names the task just met, and restarts the 1.5-second banner.
	/// </summary>
	public void ShowRenWuFinsh ()
	{
		mNeedHide = true;
		timeCount = 1.5f;
		ui.gameObject.SetActive (true);
		switch (curLevel) {
		case 0:
			label.text = "完成任务1: 收集500个金币";
			break;
		case 1:
			label.text = "完成任务2: 一局游戏得分超过1500分";
			break;
		case 2:
			label.text = "完成任务3: 使用2次红葫芦";
			break;
		case 3:
			label.text = "完成任务4: 单次跑步收集300个金币";
			break;
		case 4:
			label.text = "完成任务5: 单局游戏内跳跃20次";
			break;
		case 5:
			label.text = "完成任务6: 单局游戏内下滑30次";
			break;
		case 6:
			label.text = "完成任务7: 使用2次蛤蟆跳 ";
			break;
		case 7:
			label.text = "完成任务8: 单次跑步超过3000分。";
			break;
		case 8:
			label.text = "完成任务9: 消费2000金币 ";
			break;
		case 9:
			label.text = "完成任务10: 使用2次芭蕉扇";
			break;
		case 10:
			label.text = "完成任务11: 在一次奔跑中收集750个金币";
			break;
		case 11:
			label.text = "完成任务12: 收集2500个金币";
			break;
		case 12:
			label.text = "完成任务13: 单次跑步超过6000分";
			break;
		case 13:
			label.text = "完成任务14: 购买一个神秘盒子";
			break;
		case 14:
			label.text = "完成任务15: 使用3次变身术";
			break;
		case 15:
			label.text = "完成任务16: 单次跑步超过20000分";
			break;
		case 16:
			label.text = "完成任务17: 使用5次红葫芦";
			break;
		case 17:
			label.text = "完成任务18: 消费4000金币 ";
			break;
		case 18:
			label.text = "完成任务19: 收集5000个金币";
			break;
		case 19:
			label.text = "完成任务20: 购买5个神秘盒子";
			break;
		case 20:
			label.text = "完成任务21: 使用5次蛤蟆跳";
			break;
		case 21:
			label.text = "完成任务22: 跑步过程中跳起来50次";
			break;
		case 22:
			label.text = "完成任务23: 单局游戏内下滑50次";
			break;
		case 23:
			label.text = "完成任务24: 消费8000金币";
			break;
		case 24:
			label.text = "完成任务25: 使用5次芭蕉扇";
			break;
		case 25:
			label.text = "完成任务26: 单次跑步超过50000分";
			break;
		case 26:
			label.text = "完成任务27: 使用6次变身术";
			break;
		case 27:
			label.text = "完成任务28: 收集15000个金币";
			break;
		case 28:
			label.text = "完成任务29: 消费20000金币";
			break;
		case 29:
			label.text = "完成任务30: 单次跑步超过250000分";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The timer counts down by frame time: at 60 frames a second, 1.5 seconds is about 90 frames
	/// before OnHide runs.
	/// </summary>
	public void Update ()
	{
		if (mNeedHide) {
			timeCount -= (Time.deltaTime);
			if (timeCount <= 0f) {
				OnHide ();
				mNeedHide = false;
			}
		}

		// Checks run only while curLevel matches the saved task. Example: with curLevel 0,
		// allCount reaches 500 and nowTaskNum becomes 1. From the next frame 0 no longer equals 1,
		// so no check runs until a scene change sets curLevel to 1.
		if (curLevel == gdm.gameData.nowTaskNum) {
			switch (curLevel) {
			case 0:
				checkRenWuLevel_0 ();
				break;
			case 1:
				checkRenWuLevel_1 ();
				break;
			case 2:
				checkRenWuLevel_2 ();
				break;
			case 3:
				checkRenWuLevel_3 ();
				break;
			case 4:
				checkRenWuLevel_4 ();
				break;
			case 5:
				checkRenWuLevel_5 ();
				break;
			case 6:
				checkRenWuLevel_6 ();
				break;
			case 7:
				checkRenWuLevel_7 ();
				break;
			case 8:
				checkRenWuLevel_8 ();
				break;
			case 9:
				checkRenWuLevel_9 ();
				break;
			case 10:
				checkRenWuLevel_10 ();
				break;
			case 11:
				checkRenWuLevel_11 ();
				break;
			case 12:
				checkRenWuLevel_12 ();
				break;
			case 13:
				checkRenWuLevel_13 ();
				break;
			case 14:
				checkRenWuLevel_14 ();
				break;
			case 15:
				checkRenWuLevel_15 ();
				break;
			case 16:
				checkRenWuLevel_16 ();
				break;
			case 17:
				checkRenWuLevel_17 ();
				break;
			case 18:
				checkRenWuLevel_18 ();
				break;
			case 19:
				checkRenWuLevel_19 ();
				break;
			case 20:
				checkRenWuLevel_20 ();
				break;
			case 21:
				checkRenWuLevel_21 ();
				break;
			case 22:
				checkRenWuLevel_22 ();
				break;
			case 23:
				checkRenWuLevel_23 ();
				break;
			case 24:
				checkRenWuLevel_24 ();
				break;
			case 25:
				checkRenWuLevel_25 ();
				break;
			case 26:
				checkRenWuLevel_26 ();
				break;
			case 27:
				checkRenWuLevel_27 ();
				break;
			case 28:
				checkRenWuLevel_28 ();
				break;
			case 29:
				checkRenWuLevel_29 ();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// This is a coin-collection check. GetRenWuCoin fills allCount only during tasks 0, 11, 18 and
	/// 27, and allCount is cleared on success so the next coin task counts from zero.
	/// </summary>
	void checkRenWuLevel_0 ()
	{
		if (gdm.gameData.allCount >= 500) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 1;
			gdm.gameData.allCount = 0;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_1 ()
	{
		// Score checks read the live result score every frame, so they can complete mid-run as
		// soon as the threshold is crossed.
		if (GameInfoData.instance.GetResultScore () >= 1500) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 2;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_2 ()
	{
		// itemMagnet counts MAGNET events since this component was created, not only those in the
		// current run.
		if (itemMagnet >= 2) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 3;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_3 ()
	{
		// CoinNum is the coin count of the current run, unlike the saved allCount.
		if (GameInfoData.instance.CoinNum >= 300) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 4;
			gdm.Save ();
		}
	}

	/// <summary>
	/// jump rises by one for each PLAYER_JUMP_COUNT event from GameLogic.
	/// </summary>
	void checkRenWuLevel_4 ()
	{
		if (jump >= 20) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 5;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_5 ()
	{
		// This check needs 30 slides.
		if (down >= 30) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 6;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_6 ()
	{
		if (bigJumpFly >= 2) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 7;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_7 ()
	{
		if (GameInfoData.instance.GetResultScore () >= 3000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 8;
			gdm.Save ();
		}
	}

	/// <summary>
	/// This is a spending check. allUsedCount grows only during tasks 8, 17, 23 and 28 and is
	/// cleared when each is met, so 2000 here means 2000 spent while task 8 was current.
	/// </summary>
	void checkRenWuLevel_8 ()
	{
		if (gdm.gameData.allUsedCount >= 2000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 9;
			gdm.gameData.allUsedCount = 0;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_9 ()
	{
		if (itemFly >= 2) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 10;
			gdm.Save ();
		}
	}

	/// <summary>
	/// Uses the same per-run coin count as task 3, with a threshold of 750.
	/// </summary>
	void checkRenWuLevel_10 ()
	{
		if (GameInfoData.instance.CoinNum >= 750) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 11;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_11 ()
	{
		if (gdm.gameData.allCount >= 2500) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 12;
			gdm.gameData.allCount = 0;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_12 ()
	{
		if (GameInfoData.instance.GetResultScore () >= 6000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 13;
			gdm.Save ();
		}
	}

	/// <summary>
	/// Moves to task 14 with no condition and no finish banner, on the first frame task 13 is
	/// checked.
	/// </summary>
	void checkRenWuLevel_13 ()
	{
		//任务判断
		gdm.gameData.nowTaskNum = 14;
		gdm.Save ();
	}

	void checkRenWuLevel_14 ()
	{
		if (huDunFly >= 3) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 15;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_15 ()
	{
		if (GameInfoData.instance.GetResultScore () >= 20000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 16;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_16 ()
	{
		if (itemMagnet >= 5) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 17;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_17 ()
	{
		if (gdm.gameData.allUsedCount >= 4000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 18;
			gdm.gameData.allUsedCount = 0;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_18 ()
	{
		if (gdm.gameData.allCount >= 5000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 19;
			gdm.gameData.allCount = 0;
			gdm.Save ();
		}
	}

	/// <summary>
	/// Like task 13, this moves on to task 20 at once, with no condition or banner.
	/// </summary>
	void checkRenWuLevel_19 ()
	{
		//任务判断
		gdm.gameData.nowTaskNum = 20;
		gdm.Save ();
	}

	void checkRenWuLevel_20 ()
	{
		if (bigJumpFly >= 5) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 21;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_21 ()
	{
		// jump is never reset, so the 50 jumps may span many runs.
		if (jump >= 50) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 22;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_22 ()
	{
		if (down >= 50) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 23;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_23 ()
	{
		if (gdm.gameData.allUsedCount >= 8000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 24;
			gdm.gameData.allUsedCount = 0;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_24 ()
	{
		if (itemFly >= 5) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 25;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_25 ()
	{
		if (GameInfoData.instance.GetResultScore () >= 50000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 26;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_26 ()
	{
		if (huDunFly >= 6) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 27;
			gdm.Save ();
		}
	}

	/// <summary>
	/// This is the largest coin task: 15000 counted events while task 27 is current, after which
	/// allCount is cleared.
	/// </summary>
	void checkRenWuLevel_27 ()
	{
		if (gdm.gameData.allCount >= 15000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 28;
			gdm.gameData.allCount = 0;
			gdm.Save ();
		}
	}

	void checkRenWuLevel_28 ()
	{
		if (gdm.gameData.allUsedCount >= 20000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 29;
			gdm.gameData.allUsedCount = 0;
			gdm.Save ();
		}
	}

	/// <summary>
	/// Sets nowTaskNum to 30, which has no case in Update, so no further task is checked.
	/// </summary>
	void checkRenWuLevel_29 ()
	{
		if (GameInfoData.instance.GetResultScore () >= 250000) {
			//任务判断
			ShowRenWuFinsh ();
			gdm.gameData.nowTaskNum = 30;
			gdm.Save ();
		} 
	}

	/// <summary>
	/// The fly count feeds tasks 9 and 24.
	/// </summary>
	void GetItemFly ()
	{
		itemFly++;
	}

	void GetItemCar ()
	{
		car++;
	}

	/// <summary>
	/// itemMagnet feeds tasks 2 and 16.
	/// </summary>
	void GetItemMagnet ()
	{
		itemMagnet++;
	}

	/// <summary>
	/// bigJumpFly feeds tasks 6 and 20.
	/// </summary>
	void GetBigJumpFly ()
	{
		bigJumpFly++;
	}

	void GetDoubleScoreFly ()
	{
		doubleScoreFly++;
	}

	/// <summary>
	/// The HUDUN event increments huDunFly, the counter read by checkRenWuLevel_14 and
	/// checkRenWuLevel_26.
	/// </summary>
	void GetHuDunFly ()
	{
		huDunFly++;
	}

	/// <summary>
	/// Each ADD_COIN_COUNT event adds one, whatever its parameter. Example: during task 11, 2500
	/// such events bring allCount to 2500 and checkRenWuLevel_11 completes the task. Nothing here
	/// calls Save.
	/// </summary>
	void GetRenWuCoin ()
	{
		if (gdm.gameData.nowTaskNum == 0 || gdm.gameData.nowTaskNum == 11 || gdm.gameData.nowTaskNum == 18 || gdm.gameData.nowTaskNum == 27) {
			
			gdm.gameData.allCount++;
		} 
	}

	/// <summary>
	/// Adds the spent amount only during the spending tasks 8, 17, 23 and 28.
	/// </summary>
	void GetRenWuUsedCoin (uint count)
	{
		if (gdm.gameData.nowTaskNum == 8 || gdm.gameData.nowTaskNum == 17 || gdm.gameData.nowTaskNum == 23 || gdm.gameData.nowTaskNum == 28) {
			gdm.gameData.allUsedCount += count;
		}
	}

	public override  string GetName ()
	{
		return "PanelRenWu";
	}
}
