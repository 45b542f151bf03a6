using UnityEngine;
using System.Xml.Serialization;
using System;

/// <summary>
/// Holds the player progress saved as XML per device; every public field is written to and read
/// from the save file.
/// </summary>
[Serializable]
public class GameData
{
    public string   deviceid;       //设备号
    public string   playername;     //用户名
    public float    sound_bgm;      //背景音乐
    public int      level;
    public int      money;          //coin balance
    public int      exp;
    public int      vip;
    public int      score;
    public uint     weaponid;       //已购买的工具，八位代表一个武器
    public uint     equipment;      //装备状态
    public uint     skillid;        //已购买的主动技能，八位代表一个技能
    public uint     skillup;        //技能可升级状态
    public uint     equipskill;     //装备技能
    public uint     shield;
    public uint     taskid;
    public uint     taskprogress;
    public uint     levelmask;
    public bool     isFirstPlay;    //第一次
    public bool     isHaveTask;     //已领取任务
    public bool     isWJF;
    public bool     isMusic;        //音乐开关
    public int      FlyLevel;       //six power-up levels, 0..5, one per shop button
    public int      CarLevel;
    public int      MagnetLevel;
    public int      BigJumpLevel;
    public int      DoubleScoreLevel;
    public int      HuDunLevel;
    public int      DistanceTotal;  //best result score
    public uint     nowTaskNum;     //index of the current mission
    public uint     allCount;       //coins counted for the current coin mission
    public uint     allUsedCount;   //coins spent for the current spending mission
    public bool     haveCharecter002;   //heroes 2..5 bought
    public bool     haveCharecter003;
    public bool     haveCharecter004;
    public bool     haveCharecter005;

    /// <summary>
    /// Fields not set here start at the type default: numeric fields at 0 and deviceid at null
    /// until GameDataManager fills it in.
    /// </summary>
    public GameData()
    {
        playername = "Player";
        sound_bgm = 0.6f;
        weaponid = 0;
        equipment = 0;
        skillid = 0;
        skillup = 0;
        equipskill = 0;
        shield = 0;
        isFirstPlay = false;
        isHaveTask = false;
        isWJF = false;
        isMusic = false;
    }
}
