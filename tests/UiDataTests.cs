/*
 * Checks that two sets of event IDs agree value by value, and that the progress one
 * GameDataManager saves is what a newly created manager holds from the start.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the Engine collection, so xUnit runs these tests one at a time alongside the other tests
/// that reset EngineLoop.
/// </summary>
[Collection("Engine")]
public class UiDataTests
{
    [Fact]
    public void EachListenerHearsTheIdItsSenderSends()
    {
        // PanelGameInfoCtrl, PanelRenWuCtrl and GameCtrl listen under these names to what
        // GameInfoData and Hero send.
        Assert.Equal(GameEvent.GAIN_COIN, CommDef.EVENT_GAME_INFO_ADD_COIN_COUNT);
        Assert.Equal(GameEvent.GAME_PAUSE, CommDef.EVENT_GAME_INFO_SET_PAUSE);
        Assert.Equal(GameEvent.SCORE_UPDATE, CommDef.EVENT_GAME_INFO_MUTI_RACE_DISTANCE);
        Assert.Equal(GameEvent.DOUBLE_SCORE, CommDef.EVENT_GAME_INFO_MUTI_COIN_SCORE);
        Assert.Equal(GameEvent.UedCoin, CommDef.EVENT_GAME_INFO_USED_COIN_COUNT);
        Assert.Equal(GameEvent.FLYUPDATE, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_FLY);
        Assert.Equal(GameEvent.CARUPDATE, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_CAR);
        Assert.Equal(GameEvent.MAGNETUPDATE, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_MAGNET);
        Assert.Equal(GameEvent.BIGJUMPUPDATE, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_BIG_JUMP_FLY);
        Assert.Equal(GameEvent.DOUBLESCOREUPDATE, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_DOUBLE_SCORE_FLY);
        Assert.Equal(GameEvent.HUDUNUPDATE, CommDef.EVENT_GAME_INFO_ADD_CAPSULE_HUDUN_FLY);
        Assert.Equal(EGameEvent.sound2DJump, CommDef.EVENT_GAME_LOGIC_PLAYER_JUMP_COUNT);
        Assert.Equal(EGameEvent.sound2DSlid, CommDef.EVENT_GAME_LOGIC_PLAYER_DOWN_COUNT);
        // The cast to uint lets the eGameInfoEvent members be compared with the GameEvent values.
        Assert.Equal(GameEvent.HERO_BLOOD_CHG, (uint)eGameInfoEvent.DieHero);
        Assert.Equal(GameEvent.GAME_PAUSE, (uint)eGameInfoEvent.Pause);
        Assert.Equal(GameEvent.SCORE_UPDATE, (uint)eGameInfoEvent.DistanceRaceEnd);
    }

    [Fact]
    public void ProgressSavedByOneManagerIsReadBackByTheNext()
    {
        EngineLoop.Reset();
        // A fresh directory per run keeps the save from meeting a file left by another run; it is
        // deleted at the end.
        string dir = Path.Combine(Path.GetTempPath(), "ui-save-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // Set before any manager is created, so both the save and the later read use this
        // directory.
        Application.persistentDataPath = dir;

        GameDataManager first = new GameObject("GameDataManager").AddComponent<GameDataManager>();
        GameData data = first.gameData;
        data.money = 1234;
        data.FlyLevel = 1;
        data.CarLevel = 2;
        data.MagnetLevel = 3;
        data.BigJumpLevel = 4;
        data.DoubleScoreLevel = 5;
        data.HuDunLevel = 1;
        data.DistanceTotal = 777;
        data.nowTaskNum = 8;
        data.allCount = 120;
        data.allUsedCount = 900;
        data.haveCharecter003 = true;
        first.Save();

        // The second manager is given nothing; its gameData is filled from the file the first one
        // wrote, during creation.
        GameData back = new GameObject("second").AddComponent<GameDataManager>().gameData;
        Assert.NotSame(data, back);
        Assert.Equal(1234, back.money);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 1 }, new[] { back.FlyLevel, back.CarLevel, back.MagnetLevel,
            back.BigJumpLevel, back.DoubleScoreLevel, back.HuDunLevel });
        Assert.Equal(777, back.DistanceTotal);
        Assert.Equal(8u, back.nowTaskNum);
        Assert.Equal(120u, back.allCount);
        Assert.Equal(900u, back.allUsedCount);
        Assert.True(back.haveCharecter003);
        // Character flags that were never set stay false after the round trip.
        Assert.False(back.haveCharecter002 || back.haveCharecter004 || back.haveCharecter005);
        // The save is text in which money appears as an XML element.
        Assert.Contains("<money>1234</money>", File.ReadAllText(Path.Combine(dir, "tankyWarData.dat")));
        Directory.Delete(dir, true);
    }
}
