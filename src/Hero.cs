/*
 * Drives the runner character on top of JRActor's state machine. Awake registers the hero states
 * and builds its effect objects, Start listens for blockEnterDoor and enters the start state, and
 * the Game* methods reset, start, kill and revive it. The MoveHero*ByController methods push
 * motion through the CharacterController, and most of them then re-check the ground, keeping
 * fallSpeed, isOnGround and isJustOnGround in step. The HandleInputFor* methods turn swipes or
 * tilt into lane changes, jumps and slides that feed those same fields, and HeroAnimationCtrl
 * reads IsJustOnGround to sequence its jump and turn clips.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(HeroAnimationCtrl))]
[RequireComponent (typeof(CharacterController))]
public class Hero : JRActor, IEventListener
{
	
	/// <summary>
	/// Lane values are single bits (4, 8, 16), so they can be tested against a lane mask; all is
	/// 28. Swipes move one step at a time between left, middle and right.
	/// </summary>
	public enum Lane
	{
		leftMain = 0x1 << 2,
		middleMain = 0x1 << 3,
		rightMain = 0x1 << 4,
		all = leftMain | middleMain | rightMain
	}

	/// <summary>
	/// The hero's state ids under the names its states use; the ids are HeroState's.
	/// </summary>
	public enum State
	{
		Running = HeroState.Run,
		FlyRunning = HeroState.Fly,
		FlyRouting = HeroState.RoutingFly,
		NoGravityRouting = HeroState.NoGravityRouting,
		FastMoving = HeroState.FastMove,
		CarMode = HeroState.Car,
		LeftRun = HeroState.LeftRun
	}

	public enum HeroStateID
	{
		start = HeroState.Start,
		run = HeroState.Run,
		routing = HeroState.Routing,
		shoot = HeroState.Shoot,
		slide = HeroState.Slide
	}
	
	/// <summary>
	/// 0x1c is 28, the same bits as Lane.all (4|8|16), so this default powerUpSwitchStatus lets
	/// every lane switch go through; a mask such as 0x0c (left and middle) blocks moving into the
	/// right lane.
	/// </summary>
	public const int powerUpAllSwitch = 0x1c;

	public const float speedUpByBonusRail = 4f; 

	/// <summary>
	/// Counted up once per FixedUpdate, after JRActor's own FixedUpdate has run.
	/// </summary>
	public int frameCounter;
	
	#region effect variable
	ParticleSystemCtrl eatCoinEffectGo;
	GameObject huDunEffectGo;
	GameObject carEffectGo;
	GameObject magnetEffectGo;
	GameObject bigJumpEffectGo;
	#endregion
	
	public CharacterController characterController;
	
	#region static flag variable
	private uint  m_lastTimePredicted;
	/// <summary>
	/// Unity calls OnControllerColliderHit from inside characterController.Move, so this flag is
	/// already set when the CheckIfGrounded that follows a Move reads it.
	/// </summary>
	private bool  hadControllerHit;
	#endregion
	
	#region component
	public HeroAnimationCtrl anictrl;
	#endregion
	
	#region function variable
	Vector3 tempVector = Vector3.zero;
	Quaternion tempRotation = Quaternion.identity;
	/// <summary>
	/// Nearest ground-layer hit from the last CheckIfGrounded that found one; it keeps its old
	/// value when a check hits nothing. MoveHeroFlyByController reads its point and normal.
	/// </summary>
	RaycastHit hitInfo = new RaycastHit ();
	/// <summary>
	/// Points straight down; CheckIfGrounded moves its origin to 1 unit above the hero on every
	/// check.
	/// </summary>
	Ray checkGround_Ray = new Ray (Vector3.zero, -MathUtilLite.Up);
	#endregion

	#region state variable
	/// <summary>
	/// isOnGround is true whenever the downward ray hits a ground or actor-ground surface, however
	/// far below; isJustOnGround means touching or nearly touching it, and it gates jumping.
	/// </summary>
	private bool isOnGround = true;
	private bool isJustOnGround = true;
	public Lane curLane = Lane.middleMain;
	private Vector3 moveCurDir = MathUtilLite.defaultForward;
	/// <summary>
	/// Vertical velocity carried between moves: MoveHeroByController applies it times dt, adds
	/// gravity after each move and zeroes it on landing, while the jump and slide inputs add to it.
	/// </summary>
	public Vector3 fallSpeed = Vector3.zero;
	private Vector3 moveCurUp = MathUtilLite.Up;		
	/// <summary>
	/// Set by GameReset and OnBlockEnter: this one takes the entered block's position,
	/// pickUpDoorWorldPos takes the door's own position, which PickUpPos reads.
	/// </summary>
	public Vector3 pickUpDoorMovePos = Vector3.zero;
	public Vector3 pickUpDoorWorldPos = Vector3.zero;
	/// <summary>
	/// The LastMoveDir property reads and writes storedLastMoveDir, not this field.
	/// </summary>
	public Vector3 lastMoveDir = Vector3.zero;
	private Vector3 pickUpDoorDir = MathUtilLite.defaultForward;
	
	#region slide up state variable	
	/// <summary>
	/// All three are written together by the CenterXYAxisDir setter.
	/// </summary>
	private Vector3 centerXYAxisDir = Vector3.zero;
	private Vector3 centerXYAxisRight = Vector3.zero;
	private Vector3 centerXYAxisLeft = Vector3.zero;
	#endregion

	private Vector3 storedLastMoveDir = Vector3.zero;

	/// <summary>Where the lane steering heads: the road centre, or 4 units to its left or right.</summary>
	public Vector3 LaneTargetPos = Vector3.zero;
	/// <summary>End point and end direction of the route being followed, worked out on entering it.</summary>
	public Vector3 CurPreCalRouteEndPos = Vector3.zero;
	public Vector3 CurPreCalRouteEndRoadDir = MathUtilLite.defaultForward;
	/// <summary>Route kinds (EFlyItem bits) the hero can take at a RouteEnterDoor.</summary>
	public EFlyItem mArmorType = EFlyItem.EFLY_ALL_MASK;
	#endregion

	private static float halfFactor = 0.5f;
	
	/// <summary>
	/// Registers the hero's ten states with the JRActor state machine; Start later switches into
	/// heroStart, so HeroStateStart has to be among them.
	/// </summary>
	public void Awake ()
	{
		RegistState (new HeroStateRunning (this));	
		RegistState (new HeroStateRouting (this));
		RegistState (new HeroStateFlyRuning (this));
		RegistState (new HeroStateFlyRouting (this));
		RegistState (new HeroStateNoGravityRouting (this));
		RegistState (new HeroStateFastMoving (this));
		
		RegistState (new HeroStateShooting (this));

		RegistState (new HeroStateCarMode (this));

		RegistState (new HeroStateStart (this));
		
		RegistState (new HeroStateLeftRun (this));
		
		eatCoinEffectGo = ActorUtil.CreateEatCoinEffect ();
		eatCoinEffectGo.gameObject.SetActive (false);
		huDunEffectGo = ActorUtil.CreateHuDunEffect();
		huDunEffectGo.SetActive(false);
		ComUtil.AddGameObjectToZeroPos (eatCoinEffectGo.transform, CachedTransform);
		ComUtil.AddGameObjectToZeroPos (huDunEffectGo.transform, CachedTransform);
		
		carEffectGo = ActorUtil.CreateCarEffect();
		carEffectGo.SetActive(false);
		ComUtil.AddGameObjectToZeroPos(carEffectGo.transform, CachedTransform);
		// The magnet and big-jump effects are not created but found among the hero's children, so
		// the hero object must contain Magnet_Coin and BigJump_Coin components; if either is
		// missing, GetComponentInChildren returns null and Awake throws here.
		magnetEffectGo = gameObject.GetComponentInChildren<Magnet_Coin>().gameObject;
		magnetEffectGo.SetActive(false);
		bigJumpEffectGo = gameObject.GetComponentInChildren<BigJump_Coin>().gameObject;
		bigJumpEffectGo.SetActive(false);
	}
	
	public void Start()
	{
		// Subscribing only when GameLogic exists lets the hero start without it; OnDestroy applies
		// the same check when unsubscribing.
		if (GameLogic.HasInstance) 
		{
			GameLogic.Instance.AttachListenerNow(this, EGameEvent.blockEnterDoor);
		}
		
		SwitchState (EHeroState.heroStart);	
	}
	
	public void OnDestroy ()
	{
		if (GameLogic.HasInstance) 
		{
			GameLogic.Instance.DetachListenerNow(this, EGameEvent.blockEnterDoor);
		}
	}

	public int GetListenerPriority (uint eventID)
	{
		return 0;
	}

	public override EActorType GetActorType ()
	{
		return EActorType.hero;
	}
	
	void OnTriggerEnter (Collider other)
	{
		//@note nothing to do here, overrided here to avoid JRActor's OnTriggerEnter
	}

	public override void OnTrigger (ActorTrigger bSelf)
	{
		Log.Assert(false,"Hero.OnCollidedBy: error, find out who called me!");
	}
	
	/// <summary>
	/// Only blockEnterDoor is acted on. p1 is cast with as, so a payload that is not a
	/// BlockEnterDoor arrives as null and OnBlockEnter logs an error instead of throwing. Returns
	/// false for every event.
	/// </summary>
	public bool HandleEvent (uint eventID, object p1, object p2)
	{
		switch (eventID) 
		{
		case EGameEvent.blockEnterDoor:
			{			
				OnBlockEnter (p1 as BlockEnterDoor);
			}
			break;
		}
		
		return false;
	}
	
	#region hero life cycle function
	/// <summary>
	/// Puts the hero back at the start offset, facing the default forward with world up, in the
	/// middle lane; it takes the current block as the pickup block and the hero's own position as
	/// the door position, then enters the start state.
	/// </summary>
	public void GameReset ()
	{
		CachedTransform.position = GameInfoData.instance.StartGameOffset;
		moveCurDir = MathUtilLite.defaultForward;
		LastMoveDir = moveCurDir;
		moveCurUp = MathUtilLite.Up;
		curLane = Lane.middleMain;
		pickUpDoorMovePos = BlockCtrl.instance.blockCur.transform.position;
		pickUpDoorWorldPos =CachedTransform.position;
		SwitchState (EHeroState.heroStart);
	}
	
	public void GameStart ()
	{
		SwitchState (EHeroState.heroRunning);
		anictrl.Run ();
		characterController.enabled = true;//occasionally disabled when dead, so recover here
	}
	
	public void GamePause (bool isPause)
	{
	}
	
	/// <summary>
	/// Stops the current state and disables the controller so no movement runs while dead, and
	/// clears the Magnet, BigJump, HuDun and DoubleScore durations. A qteFail death skips the die
	/// menu and leaves the info and item panels shown.
	/// </summary>
	public void GameDie (EReduceHPReason res)
	{
		anictrl.Dead ();
		
		StopState ();		
		characterController.enabled = false;
		
		GameInfoData.instance.ResetMagnetDuration ();
		GameInfoData.instance.ResetBigJumpDuration ();
		GameInfoData.instance.ResetHuDunDuration ();
		GameInfoData.instance.ResetDoubleScoreDuration ();
		
		if (res != EReduceHPReason.qteFail)
		{
			WindowMgr.instance.Show("PanelGameDieMenu");

			WindowMgr.instance.Hide("PanelGameInfo");
			WindowMgr.instance.Hide("item/PanelItemBigJump");
			WindowMgr.instance.Hide("item/PanelItemFly");
			WindowMgr.instance.Hide("item/PanelItemHuDun");
			WindowMgr.instance.Hide("item/PanelItemJiuwei");
			WindowMgr.instance.Hide("item/PanelItemMagnet");
			WindowMgr.instance.Hide("item/PanelItemDoubleScore");
		}
	}
	
	/// <summary>
	/// Sets the position before re-enabling the controller, returns to the middle lane and resumes
	/// running with its animation.
	/// </summary>
	public void GameRelive (Vector3 respawnPos)
	{
		CachedTransform.position = respawnPos;
		curLane = Lane.middleMain;
		SwitchState (EHeroState.heroRunning);
		anictrl.Run ();
		characterController.enabled = true;//occasionally disabled when dead, so recover here
	}
	
	public void GameOver ()
	{
	}
	#endregion
		
	#region unity run function
	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
		
		frameCounter ++;
	}

	/// <summary>
	/// Left empty without calling base, so JRActor's LateUpdate does not run for the hero.
	/// </summary>
	public override void LateUpdate ()
	{
	} 
	#endregion

	/// <summary>
	/// The block's position and the door's position are stored separately; a null door leaves both
	/// unchanged.
	/// </summary>
	public void OnBlockEnter (BlockEnterDoor door)
	{
		if (door != null) {
			pickUpDoorMovePos = door.m_block.CachedTransform.position;
			pickUpDoorWorldPos = door.CachedTransform.position;
		} else {
			Log.LogError ("Hero.OnBlockEnter: door == null");
		}
	}
	
	/// <summary>
	/// Skipped while the coin effect is still playing, so rapid pickups don't restart it; each End*
	/// method below also plays it as a closing effect.
	/// </summary>
	public void PlayEatCoinEffect ()
	{
		if (eatCoinEffectGo == null || eatCoinEffectGo.IsPlaying()) 
			return;	
		eatCoinEffectGo.Play ();
	}
	
	/// <summary>
	/// The activeSelf check makes repeat calls do nothing while the effect is showing.
	/// </summary>
	public void PlayHuDunEffect ()
	{
		if (huDunEffectGo == null || huDunEffectGo.activeSelf) 
			return;	
		huDunEffectGo.SetActive (true);
	}
	
	public void EndHuDunEffect ()
	{
		huDunEffectGo.SetActive(false);
		eatCoinEffectGo.Play ();
	}

	public void PlayCarEffect ()
	{
		if (carEffectGo == null || carEffectGo.activeSelf) 
			return;	
		carEffectGo.SetActive (true);
	}
	
	public void EndCarEffect ()
	{
		carEffectGo.SetActive(false);
		eatCoinEffectGo.Play ();
	}
	
	
	public void PlayMagnetEffect ()
	{
		if (magnetEffectGo == null || magnetEffectGo.activeSelf) 
			return;	
		magnetEffectGo.SetActive (true);
	}
	
	public void EndMagnetEffect ()
	{
		magnetEffectGo.SetActive(false);
		eatCoinEffectGo.Play ();
	}
		
	public void PlayBigJumpEffect ()
	{
		if (bigJumpEffectGo == null || bigJumpEffectGo.activeSelf) 
			return;	
		bigJumpEffectGo.SetActive (true);
	}
	
	public void EndBigJumpEffect ()
	{
		bigJumpEffectGo.SetActive(false);
		eatCoinEffectGo.Play ();
	}

	public bool IsOnGround 
	{
		get {
			return isOnGround;
		}
	}
	
	public bool IsJustOnGround
	{
		get {
			return isJustOnGround;
		}	
	}
	
	/// <summary>
	/// The ray starts 1 unit above the hero and runs without a length limit on the ground and
	/// actor-ground layers, so any such surface below sets isOnGround. isJustOnGround is true when
	/// a controller contact came in since the last check, or otherwise when the nearest hit has a
	/// DistancePow below 0.04 from the hero's position.
	/// </summary>
	void CheckIfGrounded ()
	{
		Vector3 pos = CachedTransform.position;
		checkGround_Ray.origin = new Vector3 (pos.x, pos.y + 1.0f, pos.z);

		// One bit per layer number, so RaycastAll sees only those two layers.
		int raycastMask = (0x1 << TagLayerDef.groundLayer) | (0x1 << TagLayerDef.actorGroundLayer);
		float minDistance = Mathf.Infinity;
		Debug.DrawRay(checkGround_Ray.GetPoint(0),checkGround_Ray.direction);
		RaycastHit[] raycastHits = Physics.RaycastAll(checkGround_Ray, Mathf.Infinity, raycastMask);


		if(raycastHits.Length > 0)
		{
			isOnGround = true;
			// hadControllerHit is set by OnControllerColliderHit and consumed here, so a contact counts as
			// just-landed for a single check.
			if(hadControllerHit) 
			{
				isJustOnGround = true;
				hadControllerHit = false;
			}
			else
		{
			isJustOnGround = false;}
			#region cal minDistance
			// minDistance is a running minimum, so a ground-layer hit replaces hitInfo only if it
			// is at least as near as every hit before it in the array. Example: hits at 0.5 (actor
			// ground) then 0.9 (ground) leave hitInfo unchanged, while 0.9 (ground) then 0.5
			// (ground) set it twice, ending on the 0.5 hit.
			for(int i = 0; i < raycastHits.Length; ++i)
			{
				RaycastHit rci = raycastHits[i];
				float curDistance = MathUtilLite.DistancePow(rci.point,pos);
				minDistance = (curDistance < minDistance) ? curDistance : minDistance;
				
				bool isEqualToMin = MathUtilLite.IsEqualFloat(minDistance,curDistance);
				if(isEqualToMin && rci.transform.gameObject.layer==TagLayerDef.groundLayer)
				{
					hitInfo = rci;
				}
			}
			// A controller contact already counts as landed; without one, landing needs the
			// nearest hit within 0.04 of the hero's position.
			if(!isJustOnGround)
			{
				isJustOnGround = minDistance < 0.04f;
			}
			#endregion
		}
		else
		{
			isOnGround = false;
			isJustOnGround = false;
		}
	}
	
	public Vector3 MoveCurDir {
		get {
			return moveCurDir;
		}
		// Stores the value as a unit vector, skipping Normalize when the squared length already
		// equals 1; a zero vector stays zero.
		set {
			moveCurDir = value;
			if(!MathUtilLite.IsEqualFloat(moveCurDir.sqrMagnitude,1))//overhead trivial
			{
				moveCurDir.Normalize();
			}
		}
	
	}
	
	/// <summary>
	/// Gets the cur approx move dir.
	/// </summary>
	/// <returns>
	/// The cur approx move dir.
	/// </returns>
	public Vector3 CurApproxMoveDir ()
	{
		return MathUtilLite.ApproximateDir(moveCurDir);
	}
	
	/// <summary>
	/// Adjusts the hero dir.
	/// </summary>
	public void AdjustHeroDir ()
	{
		CachedTransform.localRotation = Quaternion.LookRotation (MoveCurDir,moveCurUp);
	}
	
	/// <summary>
	/// Adjusts the hero dir XZ.
	/// </summary>
	public void AdjustHeroDirXZ ()
	{
		// Flattening onto the XZ plane and using world up keeps the hero upright whatever the
		// slope of moveCurDir or moveCurUp.
		Vector3 clearYDir = MoveCurDir;
		clearYDir.y = 0;
		CachedTransform.localRotation = Quaternion.LookRotation (clearYDir.normalized,MathUtilLite.Up);
	}

	/// <summary>
	/// Gets the cur move up.
	/// </summary>
	/// <value>
	/// The cur move up.
	/// </value>
	public Vector3 MoveCurUp {
		get {
			return moveCurUp;
		}
	}
	
	/// <summary>
	/// Any controller hit sets hadControllerHit; a hit that is not an upward-facing ground or can-jump
	/// surface also resets the up vector to the default.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		if ((hit.collider.gameObject.layer == TagLayerDef.groundLayer 
			|| hit.collider.gameObject.layer == TagLayerDef.actorGroundLayer) 
			&& Vector3.Dot (hit.normal, MathUtilLite.Up) > MathUtilLite.FloatEpsilon)
		{
		}
		else
		{
			Log.LogError("Hero.OnControllerColliderHit: must be sth wrong!");
			moveCurUp = MathUtilLite.Up;//default
		}
		
        hadControllerHit = true;
    }

	/// <summary>
	/// With up (0,1,0) and direction (0,0,1) this gives (1,0,0); MoveCurLeft swaps the operands and
	/// gives (-1,0,0).
	/// </summary>
	public Vector3 MoveCurRight {
		get{
			//@note anticlockwise rotation is prefered      
			return Vector3.Cross (moveCurUp,moveCurDir);
		}
	}
	
	public Vector3 MoveCurLeft {
		get{
			//@note anticlockwise rotation is prefered      
			return Vector3.Cross (moveCurDir,moveCurUp);
		}
	}

	
	/// <summary>
	/// Projects the hero onto the line through the origin along its travel axis. When the
	/// approximate direction has x == 0, (3,1,20) becomes (0,1,20); otherwise z is zeroed instead.
	/// </summary>
	public Vector3 CenterMoveCur {
		get {
			Vector3 approximateMoveCurDir = MathUtilLite.ApproximateDir(moveCurDir);
			Vector3 cpos = CachedTransform.position;
			
			if(approximateMoveCurDir.x == 0)
			{
				return new Vector3(0,cpos.y,cpos.z);
			}
			else{
			    return new Vector3(cpos.x,cpos.y,0);
			}
		}
	}
	
	/// <summary>
	/// The door's direction; the setter stores it normalized.
	/// </summary>
	public Vector3 PickUpDoorDir {
		get {
			return pickUpDoorDir;
		}
		set {
			pickUpDoorDir = value;
			if(!MathUtilLite.IsEqualFloat(pickUpDoorDir.sqrMagnitude,1))
			{
				pickUpDoorDir.Normalize();
			}
		}
	}
	
	/// <summary>
	/// Keeps only the door's coordinate across the travel axis. When the approximate direction has
	/// x == 0, a door at (2,0,50) gives (2,0,0); otherwise only its z is kept.
	/// </summary>
	public Vector3 PickUpPos {
		get {
			Vector3 perpendicularAxisDir = MathUtilLite.ApproximateDir(moveCurDir);
			if(perpendicularAxisDir.x == 0)//tell if hero move in -z,z 
			{
				return new Vector3(pickUpDoorWorldPos.x,0,0);
			}
			else
			{
					return new Vector3(0,0,pickUpDoorWorldPos.z); 
			}
		}
	}
	
	public Vector3 CenterXYAxisDir {
		get {
			return centerXYAxisDir;
		}
		// Normalizes the direction and derives both side vectors from world up. For direction
		// (0,0,1), CenterXYAxisRight is Cross(dir, Up) = (-1,0,0) and CenterXYAxisLeft is (1,0,0),
		// the reverse of MoveCurRight and MoveCurLeft for the same direction.
		set {
			centerXYAxisDir = value;
			if(!MathUtilLite.IsEqualFloat(centerXYAxisDir.sqrMagnitude,1))
			{
				centerXYAxisDir.Normalize();
			}
			centerXYAxisRight = Vector3.Cross(centerXYAxisDir,MathUtilLite.Up);
			if(!MathUtilLite.IsEqualFloat(centerXYAxisRight.sqrMagnitude,1))
			{
				centerXYAxisRight.Normalize();
			}
			centerXYAxisLeft = Vector3.Cross(MathUtilLite.Up,centerXYAxisDir);
			if(!MathUtilLite.IsEqualFloat(centerXYAxisLeft.sqrMagnitude,1))
			{
				centerXYAxisLeft.Normalize();
			}
		}
	}
	
	public Vector3 CenterXYAxisRight {
		get {
			return centerXYAxisRight;
		}
	}
	
	public Vector3 CenterXYAxisLeft {
		get {
			return centerXYAxisLeft;
		}
	}

	public Vector3 LastMoveDir {
		get {
			return storedLastMoveDir;
		}
		set {
			storedLastMoveDir = value;
		}
	}
	
	/// <summary>
	/// Same axis rule as PickUpPos, applied to the stored last move direction.
	/// </summary>
	public Vector3 LastMoveDirCenter {
		get {
			Vector3 approximateMoveCurDir = MathUtilLite.ApproximateDir(moveCurDir);
			if(approximateMoveCurDir.x == 0)
			{
				return new Vector3(storedLastMoveDir.x,0,0);
			}
			else{
			    return new Vector3(0,0,storedLastMoveDir.z);
			}
		}
	}
	
	#region hero move related
	/// <summary>
	/// Moves with the fall speed built up so far, checks the ground, then adds gravity*dt; landing
	/// zeroes fallSpeed, so gravity does not keep piling up while grounded.
	/// </summary>
	public void MoveHeroByController (float dt, Vector3 motion)
	{
		characterController.Move (motion + fallSpeed * dt);
		CheckIfGrounded ();
		fallSpeed += new Vector3 (0, GameInfoData.instance.gravity * dt, 0);
		if (IsJustOnGround) {
			fallSpeed = Vector3.zero;
		}
	}
	
	public void MoveHeroFlyByController (float dt,Vector3 motion)
	{
		//process jump y direction free kick in
		Vector3 jumpMotion = Vector3.zero;

		// While flying over ground, the hero is eased toward a point flyingDistanceKeepFromGround
		// above the hit point, covering 2*dt of the gap per call (dt 0.02 gives 4%), and its up is
		// turned toward the ground normal.
		if(GameInfoData.instance.HeroFlyDur>0)
		{
			if (IsOnGround) {
				Vector3 heroPos = CachedTransform.position;
				if (Vector3.Dot (hitInfo.normal, MathUtilLite.Up) > MathUtilLite.FloatEpsilon) {
					Vector3 hitInfoRestPos = new Vector3 (hitInfo.point.x, hitInfo.point.y + GameInfoData.instance.flyingDistanceKeepFromGround, hitInfo.point.z);
					jumpMotion = Vector3.Lerp (Vector3.zero, hitInfoRestPos - heroPos, 2.0f * dt);	


					// The rotation takes moveCurUp onto the surface normal. On flat ground it is
					// applied in full; on a slope only a fraction 4*FixByTimeScale(fixedDeltaTime)
					// of it is applied per call, which Quaternion.Lerp clamps to 1. Direction and
					// up turn by the same rotation, so they stay perpendicular.
					Quaternion  r = new Quaternion();
					r.SetFromToRotation(
						moveCurUp,
						hitInfo.normal);


					Quaternion rotation =
						(hitInfo.normal == MathUtilLite.Up)
						? r
						: Quaternion.Lerp(
							Quaternion.identity, 
							r,
							4*GameCtrl.Instance.FixByTimeScale(Time.fixedDeltaTime)
					);
	   
					moveCurDir = rotation * moveCurDir;
					moveCurUp = rotation * moveCurUp;

					
				}
				else
				{
					Log.LogError("Hero.MoveHeroFlyByController: must be sth wrong!");
					moveCurUp = MathUtilLite.Up;//default
				}

			}
		}
		else
		{
			// When flying time runs out, fly routing passes its route door and distance on to
			// routing, and flying run returns to running.
			if(GetCurState().GetStateID() == EHeroState.heroFlyRouting)
			{
				HeroStateFlyRouting destState = this.GetCurState () as HeroStateFlyRouting;
				SwitchState(HeroState.Routing,destState.destRouteEnterDoor,destState.curDistance);
			}
			else if(GetCurState().GetStateID() == EHeroState.heroFlyRun)
			{
				SwitchState(EHeroState.heroRunning);
			}
		}

		// Only the x and y of the ground-following offset are kept; any z movement comes from
		// motion alone.
		jumpMotion = new Vector3(jumpMotion.x,jumpMotion.y,0);
		Vector3 sumMotion = motion + jumpMotion;
		
		characterController.Move (sumMotion);
		CheckIfGrounded ();

		// Forced false while flying, so the ground check cannot report a landing during flight.
		if (GameInfoData.instance.HeroFlyDur > 0) 
		{
			isJustOnGround = false;
		}
	}
		
	/// <summary>
	/// Runs only while the fast-move duration lasts, and it does not call CheckIfGrounded, so the
	/// ground flags keep their last values and fallSpeed keeps growing. Once the duration ends, no
	/// move is made and the hero returns to running if fast moving is still its state.
	/// MoveHeroCarModeByController follows the same pattern with the car duration.
	/// </summary>
	public void MoveHeroFastMovingByController (float dt,Vector3 motion)
	{
		if(GameInfoData.instance.HeroFastMDuration>0)
		{
			characterController.Move (motion + fallSpeed * dt);
			fallSpeed += new Vector3 (0, GameInfoData.instance.gravity * dt, 0);
		}
		else if(GetCurState().GetStateID() ==EHeroState.heroFastMoving)
		{
			Debug.Log ("fastMoving ============running");
			SwitchState (EHeroState.heroRunning);
		}
	}

	public void MoveHeroCarModeByController (float dt,Vector3 motion)
	{
		if(GameInfoData.instance.HeroCarDur>0)
		{
			characterController.Move (motion + fallSpeed * dt);
			fallSpeed += new Vector3 (0, GameInfoData.instance.gravity * dt, 0);
		}
		else if(GetCurState().GetStateID() == EHeroState.heroCarMode)
		{
			Debug.Log ("carmode ============running");
			SwitchState (EHeroState.heroRunning);
		}
	}
	
	/// <summary>
	/// Applies the motion as given, with no fallSpeed or gravity, then refreshes the ground flags.
	/// </summary>
	public void MoveHeroJumpByController (float dt,Vector3 motion)
	{
		characterController.Move(motion);
		CheckIfGrounded ();

		//pure jumping without onGround constraint, please move on to next state or gravity maybe taking effect later
	}
	#endregion
	
	#region change state related
	/// <summary>
	/// Steers by device tilt rather than by the command: x acceleration below -0.15 moves one lane
	/// left and above 0.15 one lane right. Each call moves at most one lane, so a held tilt from
	/// the right lane reaches the left lane over two calls.
	/// </summary>
	public void HandleInputForFly (InputCtrl.InputType command, int powerUpSwitchStatus = powerUpAllSwitch)
	{
		if (Input.acceleration.x < -0.15f) {
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.leftMain) != 0) {
				curLane = Lane.leftMain;
			} else if (curLane == Lane.rightMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				curLane = Lane.middleMain;
			}
		} else if (Input.acceleration.x > 0.15f) {
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.rightMain) != 0) {
				curLane = Lane.rightMain;
			} else if (curLane == Lane.leftMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				curLane = Lane.middleMain;
			}
		}
	}

	public void getZombies()
	{

	}

	public void shoot()
	{
		this.GetComponentInChildren<WeaponManager> ().isShootting = true;
	}

	public void shootEnd()
	{
		this.GetComponentInChildren<WeaponManager> ().isShootting = false;
	}

	/// <summary>
	/// Non-none commands are recorded with GameProfiller before being handled. Lane swipes play the
	/// turn animation only when powerUpSwitchStatus allows the move.
	/// </summary>
	public void HandleInputForGround (InputCtrl.InputType command, int powerUpSwitchStatus = powerUpAllSwitch)
	{
		if(command!=InputCtrl.InputType.none)
		{
			GameProfiller.Instance.inpuCtrlToRecordList(command);
		}

		switch (command) {
		case InputCtrl.InputType.swipeLeft:
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.leftMain) != 0) {
				anictrl.TurnLeft ();
				curLane = Lane.leftMain;
			} else if (curLane == Lane.rightMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				anictrl.TurnLeft ();
				curLane = Lane.middleMain;
			}
			break;
		case InputCtrl.InputType.swipeRight:
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.rightMain) != 0) {
				anictrl.TurnRight ();
				curLane = Lane.rightMain;
			} else if (curLane == Lane.leftMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				anictrl.TurnRight ();
				curLane = Lane.middleMain;
			}
			break;
		case InputCtrl.InputType.swipeUp:
			// A jump is taken only when just on the ground, adding jumpSpeedUpInit plus
			// jumpSpeedUpDeltaAdjust upward to fallSpeed; otherwise the swipe only logs.
			if (IsJustOnGround) {
				GameLogic.Instance.QueueEventNow (EGameEvent.sound2DJump, null, null);
				anictrl.Jump ();
				fallSpeed += MathUtilLite.Up*(GameInfoData.instance.jumpSpeedUpInit + GameInfoData.instance.jumpSpeedUpDeltaAdjust);
			} else {
				Log.LogError ("shit!");
			}
			break;
		case InputCtrl.InputType.swipeDown:
			// In the air, the slide swipe also adds jumpSpeedDownAdjust along up to fallSpeed; the
			// slide sound and animation play either way.
			if (!IsJustOnGround) {
				fallSpeed += MathUtilLite.Up * GameInfoData.instance.jumpSpeedDownAdjust;
			}
			GameLogic.Instance.QueueEventNow (EGameEvent.sound2DSlid, null, null);
			anictrl.Slide ();
			break;
		case InputCtrl.InputType.debugLogCamera:
			{ 
				if (GameCtrl.Instance.mainCamera != null) {
					GameCtrl.Instance.mainCamera.nowParam.SnapShot ();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Lane swipes only, without turn animations, jumps or slides.
	/// </summary>
	public void HandleInputForFastMoving (InputCtrl.InputType command, int powerUpSwitchStatus = powerUpAllSwitch)
	{
		if(command!=InputCtrl.InputType.none)
		{
			GameProfiller.Instance.inpuCtrlToRecordList(command);
		}
		
		switch (command) {
		case InputCtrl.InputType.swipeLeft:
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.leftMain) != 0) {
				curLane = Lane.leftMain;
			} else if (curLane == Lane.rightMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				curLane = Lane.middleMain;
			}
			break;
		case InputCtrl.InputType.swipeRight:
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.rightMain) != 0) {
				curLane = Lane.rightMain;
			} else if (curLane == Lane.leftMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				curLane = Lane.middleMain;
			}
			break;
		case InputCtrl.InputType.debugLogCamera:
			{ 
				if (GameCtrl.Instance.mainCamera != null) {
					GameCtrl.Instance.mainCamera.nowParam.SnapShot ();
				}
			}
			break;
		}
	}

	/// <summary>
	/// No lane changes in this mode; jumps and slides work as on the ground but without the sound
	/// events.
	/// </summary>
	public void HandleInputForLeftRun (InputCtrl.InputType command, int powerUpSwitchStatus = powerUpAllSwitch)
	{
		if(command!=InputCtrl.InputType.none)
		{
			GameProfiller.Instance.inpuCtrlToRecordList(command);
		}
		
		switch (command) {

		case InputCtrl.InputType.swipeUp:
			if (IsJustOnGround) {
				anictrl.Jump ();
				fallSpeed += MathUtilLite.Up * (GameInfoData.instance.jumpSpeedUpInit + GameInfoData.instance.jumpSpeedUpDeltaAdjust);
			} else {
				Log.LogError ("shit!");
			}
			break;
		case InputCtrl.InputType.swipeDown:
			if (!IsJustOnGround) {
				fallSpeed += MathUtilLite.Up * GameInfoData.instance.jumpSpeedDownAdjust;
			}

			Debug.Log( "InputCtrl.InputType.swipeDown:");
			anictrl.Slide ();
			break;
		case InputCtrl.InputType.debugLogCamera:
			{ 
				if (GameCtrl.Instance.mainCamera != null) {
					GameCtrl.Instance.mainCamera.nowParam.SnapShot ();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Lane swipes with turn animations; unlike the other handlers, the command is not recorded
	/// with GameProfiller.
	/// </summary>
	public void HandleInputForNoGravityJump (InputCtrl.InputType command, int powerUpSwitchStatus =powerUpAllSwitch)
	{
		switch (command) {
		case InputCtrl.InputType.swipeLeft:
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.leftMain) != 0) {
				anictrl.TurnLeft ();
				curLane = Lane.leftMain;
			} else if (curLane == Lane.rightMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				anictrl.TurnLeft ();
				curLane = Lane.middleMain;
			}
			break;
		case InputCtrl.InputType.swipeRight:
			if (curLane == Lane.middleMain && (powerUpSwitchStatus & (long)Lane.rightMain) != 0) {
				anictrl.TurnRight ();
				curLane = Lane.rightMain;
			} else if (curLane == Lane.leftMain && (powerUpSwitchStatus & (long)Lane.middleMain) != 0) {
				anictrl.TurnRight ();
				curLane = Lane.middleMain;
			}
			break;
		}
	}
	#endregion
}
