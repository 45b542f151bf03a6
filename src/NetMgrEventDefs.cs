/// <summary>
/// Event ids as uint constants, one class per sender, each class holding its own hundred-wide block
/// from 2000 to 2999, followed by two uint-backed enums at 3000 and 3100. No two members here share
/// a value, and that holds only while each new id stays inside its own block. Names may repeat
/// across classes, as RequestReconnect does at 2007 and 2205, so the class qualifier picks the id.
/// </summary>
public class NetMgrEventDefs
{
    /// <summary>
    /// NetMgr's block starts at 2001 rather than 2000, and the Msg ids continue the same run after
    /// the Request ids.
    /// </summary>
    public const uint RequestSetReady = 2001;
    public const uint RequestGameStart = 2002;
    public const uint RequestLoadProgress = 2003;
    public const uint RequestUpdateProgress = 2004;
    public const uint RequestGameLose = 2005;
    public const uint RequestGameWin = 2006;
    public const uint RequestReconnect = 2007;
    public const uint MsgClientReady = 2008;
    public const uint MsgClientStart = 2009;
    public const uint MsgServerResult = 2010;
}

public class ResMgrEventDefs
{
    public const uint LoadResourcEvent = 2100;
}

public class HttpMgrEventDefs
{
    public const uint RequestLogin = 2200;
    public const uint RequestLoginDismiss = 2201;
    public const uint RequestPing = 2202;
    public const uint RequestMatch = 2203;
    public const uint RequestMatchDismiss = 2204;
    public const uint RequestReconnect = 2205;
    public const uint RequestMatchDetail = 2206;
    public const uint RequestEnterGame = 2207;
}

public class DataPoolEventDefs
{
    public const uint RequestTestDataPariser = 2300;
}

public class LogicCoreEventDefs
{
    public const uint LoadProtoResourcEvent = 2400;
}

public class AppMgrEventDefs
{
    public const uint NewRouteChange = 2500;
}

/// <summary>
/// GameLogic runs from 2600 to 2610; an id past 2699 would equal an OptionSettingEventDefs id,
/// starting with StartEventObs at 2700.
/// </summary>
public class GameLogicEventDefs
{
    public const uint SceneBuildFinish = 2600;
    public const uint KeySequenceChange = 2601;
    public const uint CollisionEvent = 2602;
    public const uint TurnChange = 2603;
    public const uint RouteChange = 2604;
    public const uint GameReady = 2605;
    public const uint PlayerDie = 2606;
    public const uint KeyGroupChange = 2607;
    public const uint PropChange = 2608;
    public const uint GameStop = 2609;
    public const uint SoundEvent = 2610;
}

public class OptionSettingEventDefs
{
    public const uint StartEventObs = 2700;
    public const uint StopEventObs = 2701;
}

/// <summary>
/// Widest block in use, 2800 to 2815: a new id goes at 2816, and anything past 2899 would run into
/// LodCtrlEventDefs at 2900.
/// </summary>
public class GameInfoDataEventDefs
{
    public const uint CommandSent = 2800;
    public const uint InvokeSkill = 2801;
    public const uint CreateBullet = 2802;
    public const uint BulletRemove = 2803;
    public const uint DyingInvoke = 2804;
    public const uint SkillProEffectToCrackWall = 2805;
    public const uint SkillProEffectToSlowDown = 2806;
    public const uint SkillProEffectToForceDelay = 2807;
    public const uint CreateEffect = 2808;
    public const uint RemoveToPool = 2809;
    public const uint CreateBlock = 2810;
    public const uint CreateObstacle = 2811;
    public const uint SetSkillValue = 2812;
    public const uint ObstacleRemove = 2813;
    public const uint ReduceObstacleHp = 2814;
    public const uint RemoveEffect = 2815;
}

public class LodCtrlEventDefs
{
    public const uint LodLevelChange = 2900;
}

/// <summary>
/// NetMgr's connection events, queued on NetMgr beside the server messages, whose ids are their
/// command ids: this block is above any command id.
/// </summary>
public enum SysEventType : uint
{
    /// <summary>
    /// The members are uint-backed, so comparing them with the uint constants above needs a cast;
    /// for example, (uint)NET_CON_LOST is 3004.
    /// </summary>
    NET_CON_ESTABLISH_NEW_TRY = 3000,
    NET_CON_ESTABLISH_RE_TRY = 3001,
    NET_CON_ESTABLISH_SUCC = 3002,
    NET_CON_ESTABLISH_FAILED = 3003,
    NET_CON_LOST = 3004,
    NET_CON_LOST_FORCE = 3005,
    LOGOUT_MSDK = 3006,
}

/// <summary>
/// HttpMgr's keys; HttpMgr's EV_ events follow them in this block.
/// </summary>
public enum EventKeyDefine : uint
{
    /// <summary>
    /// HTTP_CORE starts at 3100, after LOGOUT_MSDK at 3006, so 3007 to 3099 have no member here.
    /// </summary>
    HTTP_CORE = 3100,
    HTTP_REGISTROUTINE = 3101,
    HTTP_STARTROUTINE = 3102,
}
