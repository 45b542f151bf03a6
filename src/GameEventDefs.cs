/// <summary>
/// The names under which the game's code sends and listens to the ids of GameEvent.
/// </summary>
public class CommDef
{
    public const uint EVENT_GAME_INFO_ADD_COIN_COUNT = GameEvent.GAIN_COIN;
    public const uint EVENT_GAME_INFO_USED_COIN_COUNT = GameEvent.UedCoin;
    public const uint EVENT_GAME_INFO_SET_PAUSE = GameEvent.GAME_PAUSE;
    /// <summary>
    /// The distance name shares its id, SCORE_UPDATE, with eGameInfoEvent.DistanceRaceEnd, so a
    /// listener under either name gets events sent under both.
    /// </summary>
    public const uint EVENT_GAME_INFO_MUTI_RACE_DISTANCE = GameEvent.SCORE_UPDATE;
    public const uint EVENT_GAME_INFO_MUTI_COIN_SCORE = GameEvent.DOUBLE_SCORE;
    public const uint EVENT_GAME_INFO_ADD_CAPSULE_FLY = GameEvent.FLYUPDATE;
    public const uint EVENT_GAME_INFO_ADD_CAPSULE_CAR = GameEvent.CARUPDATE;
    public const uint EVENT_GAME_INFO_ADD_CAPSULE_MAGNET = GameEvent.MAGNETUPDATE;
    public const uint EVENT_GAME_INFO_ADD_CAPSULE_BIG_JUMP_FLY = GameEvent.BIGJUMPUPDATE;
    public const uint EVENT_GAME_INFO_ADD_CAPSULE_DOUBLE_SCORE_FLY = GameEvent.DOUBLESCOREUPDATE;
    public const uint EVENT_GAME_INFO_ADD_CAPSULE_HUDUN_FLY = GameEvent.HUDUNUPDATE;
    /// <summary>
    /// PLAYER_JUMP and PLAYER_SLIDE are also EGameEvent.sound2DJump and sound2DSlid, so one send
    /// reaches listeners registered under either name.
    /// </summary>
    public const uint EVENT_GAME_LOGIC_PLAYER_JUMP_COUNT = GameEvent.PLAYER_JUMP;
    public const uint EVENT_GAME_LOGIC_PLAYER_DOWN_COUNT = GameEvent.PLAYER_SLIDE;
    public const uint EVENT_LOGIC_CHANGE_SCENE = GameEvent.CHANGE_SCENE;
    public const uint EVENT_LOGIC_BEFORE_CHANGE_SCENE = GameEvent.BEFORE_CHANGE_SCENE;
}

/// <summary>
/// Plain uint constants rather than enum members, so they need no cast where a uint id is expected.
/// </summary>
public class EGameEvent
{
    public const uint blockEnterDoor = GameEvent.blockEnterDoor;
    public const uint sound2DJump = GameEvent.PLAYER_JUMP;
    public const uint sound2DSlid = GameEvent.PLAYER_SLIDE;
}

/// <summary>
/// These enums are uint so a member casts straight to the id that is sent, as Scene.Build does with
/// (uint)LOGIC_EVENT.LOGIC_EVENT_GAME_INIT.
/// </summary>
public enum EGameIFEvent : uint
{
    HERO_ENTER_BOSS_QTE = GameEvent.HERO_ENTER_BOSS_QTE,
}

public enum eGameEvent : uint
{
    GameExit = GameEvent.GameExit,
    GameReset = GameEvent.GameReset,
    GameStart = GameEvent.STARTGAME,
    DashEnd = GameEvent.DashEnd,
}

public enum eGameInfoEvent : uint
{
    DieHero = GameEvent.HERO_BLOOD_CHG,
    /// <summary>
    /// Same id as CommDef.EVENT_GAME_INFO_SET_PAUSE.
    /// </summary>
    Pause = GameEvent.GAME_PAUSE,
    DistanceRaceEnd = GameEvent.SCORE_UPDATE,
}

public enum LOGIC_EVENT : uint
{
    /// <summary>
    /// Scene.Build queues this once the scene is up.
    /// </summary>
    LOGIC_EVENT_GAME_INIT = GameEvent.GAME_INIT,
    LOGIC_EVENT_GAME_LODLEVEL_CHANGE = GameEvent.LODLEVEL_CHANGE,
}
