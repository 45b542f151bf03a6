/*
 * Wraps a game event as an IEvent: a uint key plus two untyped parameters, all fixed in the
 * constructor and read-only afterwards. The constants are the keys senders pass; each value is
 * unique within this class, but the numbering skips some values, so a new id must be checked
 * against the whole list.
 */
using UnityEngine;
using System;

public class GameEvent : IEvent
{
    // Game event ids: the 2600 block (see NetMgrEventDefs). The UI's CommDef ids and the
    // game's other id names are defined as these, so a sender and its listener always agree.
    public const uint blockEnterDoor = 2603u;
    public const uint HERO_ENTER_BOSS_QTE = 2604u;
    public const uint GameExit = 2605u;
    public const uint GameReset = 2606u;
    public const uint STARTGAME = 2607u;
    public const uint DashEnd = 2608u;
    public const uint GAIN_COIN = 2610u;
    public const uint COINTOTAL = 2611u;
    public const uint TOTALANDSCORE = 2612u;
    public const uint GAME_PAUSE = 2613u;
    public const uint UedCoin = 2614u;
    public const uint SCORE_UPDATE = 2615u;
    public const uint DOUBLE_SCORE = 2616u;
    public const uint FLYUPDATE = 2617u;
    public const uint CARUPDATE = 2618u;
    public const uint MAGNETUPDATE = 2619u;
    public const uint BIGJUMPUPDATE = 2620u;
    public const uint DOUBLESCOREUPDATE = 2621u;
    public const uint HUDUNUPDATE = 2622u;
    public const uint HERO_BLOOD_CHG = 2623u;
    public const uint HERO_BLOOD_GAIN = 2624u;
    public const uint PLAYER_JUMP = 2625u;
    public const uint PLAYER_SLIDE = 2626u;
    public const uint entryBossQte = 2630u;
    public const uint exitBossQte = 2631u;
    public const uint finishShowBossQte = 2632u;
    public const uint finishShowNormalCam = 2633u;
    public const uint SYS_VOLUME_SET = 2640u;
    public const uint SYS_MUSICVOLUME_SET = 2641u;
    public const uint CHANGE_SCENE = 2650u;
    public const uint BEFORE_CHANGE_SCENE = 2651u;
    public const uint GAME_INIT = 2652u;
    public const uint LODLEVEL_CHANGE = 2653u;

    /// <summary>
    /// Parameters are typed object, so value-type payloads are boxed and a listener must cast back
    /// to exactly the type the sender used.
    /// </summary>
    UInt32 eventkey = 0;
    object param1 = null;
    object param2 = null;

    public GameEvent(UInt32 key, object p1, object p2)
    {
        eventkey = key;
        param1 = p1;
        param2 = p2;
    }
    /// <summary>
    /// These are explicit interface implementations, so they can only be reached through an IEvent
    /// reference, not a GameEvent variable.
    /// </summary>
    UInt32 IEvent.GetKey() { return eventkey; }
    object IEvent.GetParam1() { return param1; }
    object IEvent.GetParam2() { return param2; }
}
