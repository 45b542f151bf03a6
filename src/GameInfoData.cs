/// <summary>
/// Keeps the state of one run and the player's saved totals: coins gained, scaled distance, hero
/// health, pause state and the time left on each power-up. A pickup calls a Replenish method, which
/// sets a time from the saved item level, sets a PlayerFlag bit, shows an item panel and queues an
/// event. While the game is not paused, Update counts down some of these timers, and the matching
/// Dec method clears the flag when its time runs out. GetResultScore combines coins, distance and
/// bonus into the run score, and GameReset saves it as the best total before zeroing the run. State
/// changes are announced by queuing GameEvents through the dispatcher that Start attaches to
/// LogicCore.
/// </summary>
public class GameInfoData : EventDispatcher, IEventListener
{
	/// <summary>
	/// Found by object name in Awake; its gameData holds the saved money, best score and item
	/// levels, and Save persists them.
	/// </summary>
	public GameDataManager							gameDataManager;
	/// <summary>
	/// Copy of the saved money, refreshed and announced in GameDie.
	/// </summary>
	public int										CoinTotal;
	
	/// <summary>
	/// Copy of the saved best score, refreshed in GameReset.
	/// </summary>
	public int TotalScore;
	private bool									gameRest = false;  ///< true if we paused.
	/// <summary>
	/// Coins picked up in the current run; GameDie adds it to saved money and ResetCoinNum sets it
	/// back to 0.
	/// </summary>
	private uint									m_GainCoin = 0;
	private byte									region = 0;
	/// <summary>
	/// Ploys for the current region, loaded by the Region setter; it stays null until a region
	/// other than 0 is set, because setting 0 returns early.
	/// </summary>
	private System.Collections.Generic.List<SuitGamePloy>
												gameployList = null;
	/// <summary>
	/// Distance already multiplied by scoreProportion; only GameReset zeroes it, so a revive keeps
	/// it.
	/// </summary>
	private float									raceDistance = 0.0f;
	/// <summary>
	/// Counts pickups that started a power-up that was not already active; renewing an active one
	/// adds nothing, and ResetItemUI sets it to 0.
	/// </summary>
	public int										_ItemNum;
	private float									HeroFlyDuration = 0.0f;  // remaining duration
	private float									HeroCarDuration = 0.0f;  // remaining duration
	private float									HeroFastMoveDuration = 0.0f;
	/// <summary>
	/// While the Magnet flag is set, Update subtracts Time.deltaTime from this on each unpaused
	/// frame.
	/// </summary>
	private float									HeroMagnetDuration = 0.0f;
	/// <summary>
	/// Set to a fixed 12 by ReplenishHeroBigJumpDuration whatever the level, and set to 0 when the
	/// big jump ends or is reset.
	/// </summary>
	public float									HeroBigJumpMoveDuration = 0.0f;
	private float									HeroBigJumpDuration = 0.0f;
	private float									HeroDoubleScoreDuration = 0.0f;
	private float									HeroHuDunDuration = 0.0f;
	
	/// <summary>
	/// Set by ResetHero from the hero's data; ReduceHP floors it at 0.
	/// </summary>
	private uint									heroCurHealth;
	/// <summary>
	/// Reason for the last damage; ResetHero sets it back to invalid.
	/// </summary>
	private EReduceHPReason						epReason;
	
	/// <summary>
	/// Bonus added into the score, 200 for each hit taken while invincible; GameReset sets it to 0.
	/// </summary>
	private float									ExtraScore = 0.0f;
	/// <summary>
	/// Multiplies each distance step in AccumRaceDistance.
	/// </summary>
	public float									scoreProportion       = 10.0f;
	public	float 									HeroGainScore         = 1000.0f;
	public	float									ReviveHealth          = 4.0f;
	public	float									flyConstantHy         = -0.4f;
	public	float									carConstantHy         = -0.4f;
	public	float									HeroBigJumpHeight     = 0.8f;        ///< 英雄大跳高度
	public	UnityEngine.Vector3						StartGameOffset	 = new UnityEngine.Vector3 (0,0,0);
	public	float									RebirthScale	 = 8.0f;
	public  float									MagnetScale      = 8.0f; 		//磁铁作用范围
	/// <summary>
	/// Final multiplier applied to the whole sum in GetResultScore.
	/// </summary>
	public  float	CoinS = 1.5f;
	public  float	DoubleScoreProportion = 2f; // 双倍得分比例
	/// <summary>
	/// GetResultScore multiplies raceDistance by this on every call, whether or not the hero is
	/// flying.
	/// </summary>
	public 	float	FlyS      =	1.2f; // 飞行得分倍率
	
	private static GameInfoData	sInstance = null;
	public static GameInfoData instance
	{
		get {return sInstance;}
	}
	public static bool isValid
	{
		get {return sInstance != null;}
	}
	
	// event handling
	public int	GetListenerPriority(uint eventID)	{ return 0; }
	/// <summary>
	/// instance and gameDataManager stay null until this runs.
	/// </summary>
	private void	Awake(){
		sInstance = this;
		SetDispatcherPriority(0);
		gameDataManager = UnityEngine.GameObject.Find("GameDataManager").GetComponent<GameDataManager> ();
	}
	/// <summary>
	/// Attaches as a dispatcher and as a STARTGAME listener only when LogicCore exists; OnDestroy
	/// undoes both under the same check.
	/// </summary>
	private void	Start()
	{
		if (LogicCore.IsExist) {
			LogicCore.Instance.AttachDispatcherNow (this);
			LogicCore.Instance.AttachListenerNow (this, GameEvent.STARTGAME);
		}
		WapsUnitySDK.init ();
		WapsUnitySDK.initUninstallAdAction ();
	}
	private void	OnDestroy()
	{
		if (LogicCore.IsExist) {
			LogicCore.Instance.DetachDispatcherNow (this);
			LogicCore.Instance.DetachListenerNow (this, GameEvent.STARTGAME);
		}
	}
	public bool HandleEvent(uint eventID, System.Object o1, System.Object o2)
	{
		return false;
	}
	
	/// <summary>
	/// The Region setter makes the same equality check, so the table is reloaded only on a real
	/// change.
	/// </summary>
	public void	GameLoad(byte byRegion)
	{
		if(byRegion != Region)
		{
			Region = byRegion;
		}
	}
	
	public	void GameDie()
	{
		// Run coins are added to the saved total; the count stays for the settlement until a
		// revive or the reset starts it again.
		gameDataManager.gameData.money += (int)m_GainCoin;//add coin number
		
		// The event carries this run's coin count, not the new saved total.
		QueueEventNow(	GameEvent.GAIN_COIN, m_GainCoin );
		
		CoinTotal = gameDataManager.gameData.money;
		QueueEventNow(GameEvent.COINTOTAL, CoinTotal);
		
		gameDataManager.Save ();
	}
	public	void GameReset()
	{
		WapsUnitySDK.removeBannerAdAction ();
		WapsUnitySDK.popAdShowAction ();
		UnityEngine.Debug.Log ("RenWuLevel" + gameDataManager.gameData.nowTaskNum);
		// Keeps the best score: the current result, truncated to int, replaces DistanceTotal only
		// when it is higher, so 612.7 over 500 gives 612. This has to run before ResetDistance,
		// ExtraScore and ResetCoinNum below zero the inputs of the score.
		if (gameDataManager.gameData.DistanceTotal < (int)GetResultScore ()) {
			gameDataManager.gameData.DistanceTotal = (int)GetResultScore ();
		}		
		TotalScore = gameDataManager.gameData.DistanceTotal;
		UnityEngine.Debug.Log (gameDataManager.gameData.DistanceTotal);
		QueueEventNow(GameEvent.TOTALANDSCORE, gameDataManager.gameData.DistanceTotal);
		
		gameDataManager.Save();
		
		SetResume(false);

		ResetDistance ();
		ExtraScore = 0.0f;
		ResetCoinNum ();
		ResetHero ();
		
		ResetItemUI ();
	}
	
	/// <summary>
	/// Revive keeps distance; the coins, saved at the death, count from 0 again. It refills
	/// health and clears the fly timer and the item panels.
	/// </summary>
	public	void GameRelive()
	{
		WindowMgr.instance.Show ("PanelGameInfo");
		ResetCoinNum ();
		ResetHero ();
		
		ResetItemUI ();
	}
	
	public bool isPaused
	{
		get {return gameRest;}
	}
	/// <summary>
	/// Update stops counting down power-up timers while gameRest is true.
	/// </summary>
	public void	SetPause()
	{
		gameRest = true;
		
		QueueEventNow(GameEvent.GAME_PAUSE, gameRest);
	}
	/// <summary>
	/// With byTrigger true it shows PanelCountDown and resumes only when a countdown started at 3
	/// calls _SetResume; with false, or if the panel is not a PanelCountDownCtrl, the game stays
	/// paused.
	/// </summary>
	public	void SetResume(bool byTrigger = false)	// click start button happened
	{
		if(byTrigger)
		{
			PanelCountDownCtrl countDown = WindowMgr.instance.Show ( "PanelCountDown" )	 as PanelCountDownCtrl ;
			if(null != countDown)
			{
				countDown.StartCountDown( 3, _SetResume );
			}
		}
	}
	/// <summary>
	/// Clears both this pause flag and GameCtrl's own copy, so both resume together.
	/// </summary>
	private void	_SetResume()
	{
		gameRest = false;
		
		QueueEventNow(GameEvent.GAME_PAUSE, gameRest);
		
		GameCtrl.Instance.gameRest = false;
	}
	
	public uint CoinNum
	{
		get {return m_GainCoin;}
	}
	/// <summary>
	/// A null coin is ignored; otherwise magValue is added and the event carries the running count,
	/// not the increment.
	/// </summary>
	public	void GainCoin( GoodsCoin coin  )
	{
		if(null != coin)
		{
			//coin in the gameplay 
			m_GainCoin += coin.magValue;	
			if(m_GainCoin > uint.MaxValue)
			{
				m_GainCoin = uint.MaxValue;
			}
			QueueEventNow(	GameEvent.GAIN_COIN, m_GainCoin );
		}
	}
	public	void ResetCoinNum()
	{
		m_GainCoin = 0;
		QueueEventNow(	GameEvent.GAIN_COIN, m_GainCoin );
	}
	/// <summary>
	/// Only forwards the amount, as a uint, under UedCoin; it changes neither m_GainCoin nor the
	/// saved money.
	/// </summary>
	public void getUsedCoin(int usedcoin)
	{
		QueueEventNow(	GameEvent.UedCoin, (uint)usedcoin );	//gain used coin
	}
	public byte	Region
	{
		get {return region;}
		// The list is replaced, not merged, with the table's list for the new region.
		set	{
			if(region == value)
			{
				return;
			}
			region = value;
			
			gameployList = TableData.Single.GetGamePloyList(value);
		}
	}
	public System.Collections.Generic.List<SuitGamePloy> GameployList
	{
		get {return gameployList;}
	}
	public	int GetGamePloyCount()
	{
		return gameployList == null ? 0 : gameployList.Count;
	}
	/// <summary>
	/// Returns null when no list is loaded or when the index is outside 0 to Count-1.
	/// </summary>
	public SuitGamePloy GetSuitGamePloy( int regionIndex )
	{
		if(null == gameployList)
		{
			return null;
		}
		if(regionIndex < 0 || regionIndex >= gameployList.Count)
		{
			return null;
		}
		return gameployList[regionIndex];
	}
	
	public float RaceDistance
	{
		get {return raceDistance;}
	}
	private void ResetDistance()
	{
		raceDistance = 0.0f;
		GameProfiller.OnResetRaceDistance ();
	}
	/// <summary>
	/// Adds delta times scoreProportion, so 0.5 × 10 = 5, then queues SCORE_UPDATE with the full
	/// result score and the distance from before the step.
	/// </summary>
	public	void AccumRaceDistance(float delta)
	{
		float oldRaceDistance 	= raceDistance;

		raceDistance += delta * scoreProportion;

		float scale	= GetResultScore();

		QueueEventNow(GameEvent.SCORE_UPDATE, scale, oldRaceDistance );

		GameProfiller.OnAccumRaceDistance ();
	}
	/// <summary>
	/// Zeroes the pickup count and hides all six item panels; both reset and revive call it.
	/// </summary>
	private void ResetItemUI()
	{
		_ItemNum = 0;
		
		WindowMgr.instance.Hide ("item/PanelItemFly");
		WindowMgr.instance.Hide ("item/PanelItemJiuwei");
		WindowMgr.instance.Hide ("item/PanelItemBigJump");
		WindowMgr.instance.Hide ("item/PanelItemDoubleScore");
		WindowMgr.instance.Hide ("item/PanelItemMagnet");
		WindowMgr.instance.Hide ("item/PanelItemHuDun");
		
	}
	public	float HeroFlyDur
	{
		get {return HeroFlyDuration;}
	}
	/// <summary>
	/// The time is set anew, not added to. FlyLevel 0 to 5 gives 10, 13, 16, 19, 22 or 25 (10 + 3 ×
	/// level), and any other level keeps the previous value. The count rises only if the Flying
	/// flag was not yet set.
	/// </summary>
	public	void ReplenishHeroFlyDuration(float fCurTime)
	{
		if (!PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.Flying)) {
			_ItemNum++;
		}
		
		switch (gameDataManager.gameData.FlyLevel) {
			case 0: 
				HeroFlyDuration = 10;
				break;
			case 1: 
				HeroFlyDuration = 13;
				break;
			case 2: 
				HeroFlyDuration = 16;
				break;
			case 3: 
				HeroFlyDuration = 19;
				break;
			case 4: 
				HeroFlyDuration = 22;
				break;
			case 5: 
				HeroFlyDuration = 25;
				break;
		}
		GameProfiller.OnReplenishHeroFlyDuration ();
		AddPlayerFlag((uint)PlayerFlag.PFlag.Flying);
		
		WindowMgr.instance.Show ("item/PanelItemFly");
		
		QueueEventNow(GameEvent.FLYUPDATE, HeroFlyDuration);
	}
	/// <summary>
	/// Returns true once the time reaches 0 or less, and clears the Flying flag at that point;
	/// Update does not call this method.
	/// </summary>
	public	bool DecHeroFlyDuration( float fDecValue)
	{
		HeroFlyDuration -= fDecValue;
		bool triggered = (HeroFlyDuration <= 0.0f);
		if(triggered)
		{
			UnityEngine.Debug.Log("RemovePlayerFlag((uint)PlayerFlag.PFlag.Flying);");
			RemovePlayerFlag((uint)PlayerFlag.PFlag.Flying);
		}
		return triggered;
	}
	/// <summary>
	/// The Flying flag is left as it is.
	/// </summary>
	public  void ResetFlyDuration()
	{
		HeroFlyDuration = 0.0f;
		GameProfiller.OnResetFlyDuration ();
	}
	
	public float HeroCarDur
	{
		get {return HeroCarDuration;}
	}
	/// <summary>
	/// Uses the same level table, read from CarLevel; the JiuWei flag it sets also makes ReduceHP
	/// treat the hero as invincible.
	/// </summary>
	public  void ReplenishHeroCarDuration( float fCurTime )
	{
		if (!PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.JiuWei)) {
			_ItemNum++;
		}
		
		switch (gameDataManager.gameData.CarLevel) {
			case 0: 
				HeroCarDuration = 10;
				break;
			case 1: 
				HeroCarDuration = 13;
				break;
			case 2: 
				HeroCarDuration = 16;
				break;
			case 3: 
				HeroCarDuration = 19;
				break;
			case 4: 
				HeroCarDuration = 22;
				break;
			case 5: 
				HeroCarDuration = 25;
				break;
			}
		AddPlayerFlag((uint)PlayerFlag.PFlag.JiuWei);
		
		WindowMgr.instance.Show ("item/PanelItemJiuwei");
		
		QueueEventNow(GameEvent.CARUPDATE, HeroCarDuration);

	}
	/// <summary>
	/// Update does not call this, so the JiuWei flag stays set until this method or
	/// ResetCarDuration clears it.
	/// </summary>
	public	bool DecHeroCarDuration( float fDecValue)
	{ 
		HeroCarDuration -= fDecValue;
		bool triggered = (HeroCarDuration <= 0.0f);
		if(triggered)
		{
			RemovePlayerFlag((uint)PlayerFlag.PFlag.JiuWei);
		}
		return triggered;
	}
	public	void ResetCarDuration()
	{
		HeroCarDuration = 0.0f;
		RemovePlayerFlag((uint)PlayerFlag.PFlag.JiuWei);
	}
	
	public float HeroFastMDuration
	{
		get {return HeroFastMoveDuration;}
	}
	/// <summary>
	/// Unlike the other pickups, the time is the argument itself, and no panel, count or event
	/// follows.
	/// </summary>
	public	void ReplenishHeroFastMoveDuration( float fCurTime )
	{
		HeroFastMoveDuration = fCurTime;
		AddPlayerFlag((uint)PlayerFlag.PFlag.FastMoving);
	}
	public  bool DecHeroFastMoveDuration( float fDecValue )
	{ 
		HeroFastMoveDuration -= fDecValue;
		bool triggered = (HeroFastMoveDuration <= 0.0f);
		if(triggered)
		{
			RemovePlayerFlag((uint)PlayerFlag.PFlag.FastMoving);
		}
		return triggered;
	}
	public  void ResetFastMoveDuration()
	{
		HeroFastMoveDuration = 0.0f;

	}
	
	public float HeroMagnetDur
	{
		get {return HeroMagnetDuration;}
	}
	/// <summary>
	/// Starts the hero's magnet effect along with the flag; DecHeroMagnetDuration ends both when
	/// the time runs out.
	/// </summary>
	public	void ReplenishHeroMagnetDuration( float fCurTime )
	{
		if (!PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.Magnet)) {
			_ItemNum++;
		}
		
		switch (gameDataManager.gameData.MagnetLevel) {
			case 0: 
				HeroMagnetDuration = 10;
				break;
			case 1: 
				HeroMagnetDuration = 13;
				break;
			case 2: 
				HeroMagnetDuration = 16;
				break;
			case 3: 
				HeroMagnetDuration = 19;
				break;
			case 4: 
				HeroMagnetDuration = 22;
				break;
			case 5: 
				HeroMagnetDuration = 25;
				break;
			}
		
		AddPlayerFlag((uint)PlayerFlag.PFlag.Magnet);
		GameCtrl.Instance.hero.PlayMagnetEffect();
		
		WindowMgr.instance.Show ("item/PanelItemMagnet");
		
		QueueEventNow(GameEvent.MAGNETUPDATE, HeroMagnetDuration);

	}
	public  bool DecHeroMagnetDuration( float fDecValue )
	{
		HeroMagnetDuration -= fDecValue;
		bool triggered = (HeroMagnetDuration <= 0.0f);
		if(triggered)
		{
			GameCtrl.Instance.hero.EndMagnetEffect();
			RemovePlayerFlag((uint)PlayerFlag.PFlag.Magnet);
		}
		return triggered;
	}
	/// <summary>
	/// Ends the effect but keeps the Magnet flag; the next unpaused Update then finds the time at
	/// or below 0, clears the flag and calls EndMagnetEffect again.
	/// </summary>
	public  void ResetMagnetDuration()
	{
		HeroMagnetDuration = 0.0f;
		GameCtrl.Instance.hero.EndMagnetEffect();
	}
	
	public float HeroBigJumpDur
	{
		get {return HeroBigJumpDuration;}
	}
	public	void ReplenishHeroBigJumpDuration( float fCurTime )
	{
		if (!PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.BigJump)) {
			_ItemNum++;
		}
		
		switch (gameDataManager.gameData.BigJumpLevel) {
			case 0: 
				HeroBigJumpDuration = 10;
				break;
			case 1: 
				HeroBigJumpDuration = 13;
				break;
			case 2: 
				HeroBigJumpDuration = 16;
				break;
			case 3: 
				HeroBigJumpDuration = 19;
				break;
			case 4: 
				HeroBigJumpDuration = 22;
				break;
			case 5: 
				HeroBigJumpDuration = 25;
				break;
			}

		
		// Fixed at 12 whatever BigJumpLevel is, while HeroBigJumpDuration follows the level.
		HeroBigJumpMoveDuration = 12.0f;
		AddPlayerFlag((uint)PlayerFlag.PFlag.BigJump);
		GameCtrl.Instance.hero.PlayBigJumpEffect();
		WindowMgr.instance.Show ("item/PanelItemBigJump");
		
		QueueEventNow(GameEvent.BIGJUMPUPDATE, HeroBigJumpDuration);
	}
	public  bool DecHeroBigJumpDuration(float fDecValue )
	{ 
		HeroBigJumpDuration -= fDecValue;
		bool triggered = (HeroBigJumpDuration <= 0.0f);
		if(triggered)
		{
			HeroBigJumpMoveDuration = 0.0f;
			GameCtrl.Instance.hero.EndBigJumpEffect();
			RemovePlayerFlag((uint)PlayerFlag.PFlag.BigJump);
		}
		return triggered;
	}
	/// <summary>
	/// Keeps the BigJump flag, so the next unpaused Update finishes it through
	/// DecHeroBigJumpDuration.
	/// </summary>
	public  void ResetBigJumpDuration()
	{
		HeroBigJumpMoveDuration = 0.0f;
		HeroBigJumpDuration = 0.0f;
		GameCtrl.Instance.hero.EndBigJumpEffect();
	}
	
	public	float HeroDoubleScoreDur
	{
		get {return HeroDoubleScoreDuration;}
	}
	public	void ReplenishHeroDoubleScoreDuration(float fCurTime)
	{
		if (!PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.DoubleScore)) {
			_ItemNum++;
			// The coin weight in GetResultScore doubles, for example from 2 to 4; a pickup while
			// it is doubled only renews the time.
			DoubleScoreProportion *= 2;
		}
		
		switch (gameDataManager.gameData.DoubleScoreLevel) {
			case 0: 
				HeroDoubleScoreDuration = 10;
				break;
			case 1: 
				HeroDoubleScoreDuration = 13;
				break;
			case 2: 
				HeroDoubleScoreDuration = 16;
				break;
			case 3: 
				HeroDoubleScoreDuration = 19;
				break;
			case 4: 
				HeroDoubleScoreDuration = 22;
				break;
			case 5: 
				HeroDoubleScoreDuration = 25;
				break;
		}
		
		
		UnityEngine.Debug.Log (HeroDoubleScoreDuration);
		AddPlayerFlag((uint)PlayerFlag.PFlag.DoubleScore);
		// DOUBLE_SCORE carries the new coin weight and DOUBLESCOREUPDATE carries the time.
		QueueEventNow(GameEvent.DOUBLE_SCORE, DoubleScoreProportion);
		
					
		QueueEventNow(GameEvent.DOUBLESCOREUPDATE, HeroDoubleScoreDuration);
		WindowMgr.instance.Show ("item/PanelItemDoubleScore");
	}
	public	bool DecHeroDoubleScoreDuration(float fDecValue)
	{ 
		HeroDoubleScoreDuration -= fDecValue;
		bool triggered = (HeroDoubleScoreDuration <= 0.0f);
		if(triggered)
		{
			// ResetDoubleScoreDuration does the halving and also sets the time to exactly 0.
			ResetDoubleScoreDuration();
			RemovePlayerFlag((uint)PlayerFlag.PFlag.DoubleScore);
		}
		return triggered;
	}
	public	void ResetDoubleScoreDuration()
	{
		// Halves only while the flag is set, so a call while the bonus is off leaves the weight
		// unchanged; for example, 4 becomes 2.
		if(PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.DoubleScore))
		{
			DoubleScoreProportion /= 2;
			QueueEventNow(GameEvent.DOUBLE_SCORE, DoubleScoreProportion);
			// Cleared with the halving, so the timer's next step does not halve it again.
			RemovePlayerFlag((uint)PlayerFlag.PFlag.DoubleScore);

		}
		
		HeroDoubleScoreDuration = 0.0f;
	}
	
	public float HeroHuDunDur
	{
		get {return HeroHuDunDuration;}
	}
	public	void ReplenishHeroHuDunDuration( float fCurTime )
	{
		// The HuDun flag makes ReduceHP absorb hits until the shield is used up.
		if (!PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.HuDun)) {
			_ItemNum++;
		}
		
		switch (gameDataManager.gameData.HuDunLevel) {
			case 0: 
				HeroHuDunDuration = 10;
				break;
			case 1: 
				HeroHuDunDuration = 13;
				break;
			case 2: 
				HeroHuDunDuration = 16;
				break;
			case 3: 
				HeroHuDunDuration = 19;
				break;
			case 4: 
				HeroHuDunDuration = 22;
				break;
			case 5: 
				HeroHuDunDuration = 25;
				break;
			}
		
		AddPlayerFlag((uint)PlayerFlag.PFlag.HuDun);
		WindowMgr.instance.Show ("item/PanelItemHuDun");
		
		QueueEventNow(GameEvent.HUDUNUPDATE, HeroHuDunDuration);
	}
	public	bool DecHeroHuDunDuration(float fDecValue)
	{ 
		HeroHuDunDuration -= fDecValue;
		bool triggered = (HeroHuDunDuration <= 0.0f);
		if(triggered)
		{
			
			GameCtrl.Instance.hero.EndHuDunEffect();
			RemovePlayerFlag((uint)PlayerFlag.PFlag.HuDun);
		}
		return triggered;
	}
	/// <summary>
	/// Keeps the HuDun flag, so the hero stays invincible until the next unpaused Update clears the
	/// flag through DecHeroHuDunDuration.
	/// </summary>
	public	void ResetHuDunDuration()
	{
		HeroHuDunDuration = 0.0f;
		GameCtrl.Instance.hero.EndHuDunEffect();
	}
	
	public uint HerCurHP
	{
		get {return heroCurHealth;}
	}
	/// <summary>
	/// While HuDun or JiuWei is set, a hit costs no health and adds 200 to ExtraScore; a HuDun
	/// shield is used up by the hit, but JiuWei is not. A zero value changes nothing. Damage larger
	/// than health floors health at 0, so 3 health and 5 damage gives 0.
	/// </summary>
	public	void ReduceHP(uint value, EReduceHPReason reason )
	{
		if( PlayerFlag.instance.isInvincible() )
		{
			ExtraScore += 200.0f;
			UnityEngine.Debug.Log("wudi================");
			if(PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.HuDun) )
				ResetHuDunDuration();
			return;
		}
		if( value == 0 )
		{
			return;
		}
		if( value > heroCurHealth )
		{
			heroCurHealth = 0;
		}
		else
		{
			heroCurHealth -= value;
		}
		UnityEngine.Debug.Log (heroCurHealth);
		// Stored before HERO_BLOOD_CHG is queued with the new health and the reason.
		epReason = reason;
		QueueEventNow(GameEvent.HERO_BLOOD_CHG, heroCurHealth, reason );
	}
	/// <summary>
	/// A zero value changes nothing; otherwise health grows and HERO_BLOOD_GAIN is queued with the
	/// new value.
	/// </summary>
	public	void IncreaseHP(uint value, EIncreaseHPReason reason )
	{
		if( value == 0 )
		{
			return;
		}
		if( (heroCurHealth + value) >= uint.MaxValue )
		{
			heroCurHealth = uint.MaxValue;
		}
		else
		{
			heroCurHealth += value;
		}
		QueueEventNow(GameEvent.HERO_BLOOD_GAIN, heroCurHealth, reason );
	}
	private	void ResetHero()	// Invoked every time we start a race.
	{	// reset hero's status
		epReason = EReduceHPReason.invalid;
		// Falls back to 3 health when PlayerData has no hero yet; only the fly timer is reset
		// here, and the other timers keep their values.
		if(null != PlayerData.instance.Hero)
		{
			heroCurHealth = PlayerData.instance.Hero.GetHealth();
		}
		else
		{
			heroCurHealth = 3;
		}
		ResetFlyDuration ();
	}
	
	/// <summary>
	/// Computes (coins × DoubleScoreProportion + raceDistance × FlyS + ExtraScore) × CoinS; with 10
	/// coins, weight 2, distance 100, FlyS 1.2, no bonus and CoinS 1.5, the result is (20 + 120) ×
	/// 1.5 = 210.
	/// </summary>
	public float	GetResultScore()
	{
		float resultScore = 0;
		
		resultScore = ((float)CoinNum * DoubleScoreProportion + raceDistance * FlyS + ExtraScore) * CoinS;
		
		return resultScore;
	}
	
	
	
	/// <summary>
	/// Both helpers act on the shared PlayerFlag singleton, which ReduceHP and Update also read.
	/// </summary>
	public void AddPlayerFlag( uint add )
	{
		PlayerFlag.instance.AddFlag( add );
	}
	public void RemovePlayerFlag( uint sub )
	{
		PlayerFlag.instance.RemoveFlag( sub );
	}
	/// <summary>
	/// Counts down only the magnet, big jump, double score and shield timers, each only while its
	/// flag is set and none while paused; the fly and car times are not counted down here.
	/// </summary>
	void Update () 
	{
		if( false == gameRest )
		{
			if( PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.Magnet) )
			{
				DecHeroMagnetDuration( UnityEngine.Time.deltaTime );
			}
			if( PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.BigJump) )
			{
				DecHeroBigJumpDuration( UnityEngine.Time.deltaTime );
			}
			if( PlayerFlag.instance.hasFlag ((uint)PlayerFlag.PFlag.DoubleScore) )
			{
				DecHeroDoubleScoreDuration( UnityEngine.Time.deltaTime );
			}
			if( PlayerFlag.instance.hasFlag((uint)PlayerFlag.PFlag.HuDun) )
			{
				DecHeroHuDunDuration( UnityEngine.Time.deltaTime );
			}
		}
	}

	// Hero movement tunables read by Hero and its states (speeds in units per second).
	public	float	RunSpeed = 15.0f;
	public	float	LaneChangeSpeed = 20.0f;
	public	float	FlyLaneChangeSpeed = 20.0f;
	public	float	gravity = -50.0f;
	public	float	jumpSpeedUpInit = 15.0f;
	public	float	jumpSpeedUpDeltaAdjust = 0.0f;
	public	float	jumpSpeedDownAdjust = -20.0f;
	public	float	slidingTime = 0.8f;
	public	float	flyingDistanceKeepFromGround = 6.0f;
	public	float	ZDelta = 0.0f;
}
