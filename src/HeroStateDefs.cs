/// <summary>
/// State ids share one int space with the camera states (100+) and boss QTE states (200+), so the
/// ranges must not overlap.
/// </summary>
public class HeroStateDefs
{
    #region 角色状态
    public const int STATE_NORMAL = 0;     //正常
    public const int STATE_NULL = 1;       //空
    public const int STATE_CRAFT = 2;      //撞击
    public const int STATE_FRONT = 3;      //前移
    public const int STATE_ROLL = 4;       //滚动
    public const int STATE_JUMP = 5;       //跳跃
    public const int STATE_OUT = 6;        //出区块
    public const int STATE_INBLOCK = 7;    //进区块
    public const int STATE_DEAD = 8;       //死亡
    public const int STATE_FLY = 9;       //飞翔
    public const int STATE_QTE = 10;       //QTE
    public const int STATE_BOSS = 11;       //进boss触发
    #endregion
}

public class CameraStateDefs
{
    #region 相机状态

    public const int STATE_FOLLOW = 100;     //跟随游戏主角的状态
    public const int STATE_QTE = 101;     //处于QTE时的状态
    public const int STATE_BOSS = 102;     //进Boss的状态
    #endregion
}

public class BossQTEStateDefs
{
    #region Boss QTE

    public const int STATE_READY = 200;     //准备动画状态
    public const int STATE_QTE = 201;     //QTE动画状态
    public const int STATE_ACTION = 202;     //武器攻击状态
    #endregion
}

/// <summary>
/// The hero state ids, one int space below 100. Hero.State, Hero.HeroStateID and EHeroState are
/// other names for these. Jump and Slide have no state class (the hero jumps and slides by
/// animation inside its states), so they are never current.
/// </summary>
public class HeroState
{
	public const int Start = 1;
	public const int Run = 2;
	public const int Routing = 3;
	public const int RoutingFly = 4;
	public const int Fly = 5;
	public const int NoGravityRouting = 6;
	public const int FastMove = 7;
	public const int Car = 8;
	public const int Shoot = 9;
	public const int LeftRun = 10;
	public const int Jump = 11;
	public const int Slide = 12;
}

public class EHeroState
{
	public const int heroStart = HeroState.Start;
	public const int heroRunning = HeroState.Run;
	public const int heroFlyRun = HeroState.Fly;
	public const int heroFlyRouting = HeroState.RoutingFly;
	public const int heroFastMoving = HeroState.FastMove;
	public const int heroCarMode = HeroState.Car;
	public const int heroShooting = HeroState.Shoot;
}

/// <summary>
/// NorCameraOrdFollow is the camera's own state (100+). The other members are the hero states
/// whose framing NorCameraOrdFollow.HandleMainRoad picks by comparing them with the hero's
/// current state id, so they are hero ids; every hero state falls in one branch, and the camera
/// follows whatever the hero does: Jump/Dizzy/Down (normal framing, ground) = running, routing
/// and the start stand; Slide = shooting; Fly/FlyForward (fly framing) = fly running and fly
/// routing; HighFly = the no-gravity route jump; Shield = the car mode (invincible); Magnet (high
/// ground framing) = fast moving; LeftMainRun = left run.
/// </summary>
public enum StateId
{
	NorCameraOrdFollow = CameraStateDefs.STATE_FOLLOW,
	Jump = HeroState.Run,
	Dizzy = HeroState.Routing,
	Down = HeroState.Start,
	Slide = HeroState.Shoot,
	Fly = HeroState.Fly,
	FlyForward = HeroState.RoutingFly,
	HighFly = HeroState.NoGravityRouting,
	Shield = HeroState.Car,
	Magnet = HeroState.FastMove,
	LeftMainRun = HeroState.LeftRun,
}

public class MainCameraState
{
	public const int Normal = (int)StateId.NorCameraOrdFollow;
}

public class BossQteState
{
	public const int Enter = BossQTEStateDefs.STATE_READY;
	public const int Playing = BossQTEStateDefs.STATE_QTE;
	public const int Leave = BossQTEStateDefs.STATE_ACTION;
}
