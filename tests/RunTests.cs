using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A run played from the menu's start button by the player's script, over the level content
/// (block2, then block_a from LevelConfig_12101034: coins in the middle lane, pickups on the left
/// lane, the fly pickup, obstacles and zombies on the right). The hero runs about 15.5 units a
/// second from z 0; block_a starts at z 30, so its item at distance d is met near 0.3 + (30 + d) / 15.5 s.
/// </summary>
[Collection("Engine")]
public class RunTests
{
    /// <summary>Boots on a save written first through GameDataManager, and plays the script.</summary>
    static string Play(string script, Action<GameData> save = null)
    {
        string dir = Boot.Seed(save ?? (d => { }));
        Boot.Start(dir, "0.3 click btnStart\n" + script);
        return dir;
    }

    static Hero Hero { get { return GameCtrl.Instance.hero; } }
    static int State { get { return Hero.GetCurState() == null ? 0 : Hero.GetCurState().GetStateID(); } }
    static GameInfoData Info { get { return GameInfoData.instance; } }
    static T Panel<T>(string panel) where T : BaseUI { return (T)WindowMgr.instance.GetWindow(panel); }
    static void RunTo(float time) { EngineLoop.RunSeconds(time - Time.time); }
    static bool Flag(PlayerFlag.PFlag f) { return PlayerFlag.instance.hasFlag((uint)f); }
    /// <summary>The actor of type T placed at this local position in the current block.</summary>
    static T Placed<T>(float x, float z) where T : JRActor
    {
        foreach (JRActor a in BlockCtrl.instance.blockCur.GetItems())
            if (a is T && a.transform.localPosition == new Vector3(x, 0, z)) return (T)a;
        return null;
    }
    static bool Pooled(JRActor a) { return !a.gameObject.activeInHierarchy; }

    [Fact]
    public void StartRunsTheTablesBlocksAndTheCameraFollows()
    {
        Play("");
        RunTo(0.5f);
        Assert.False(Boot.Shown("PanelGameMenu"));
        Assert.True(Boot.Shown("PanelGameInfo"));
        Assert.Equal(HeroState.Run, State);
        ABlock first = BlockCtrl.instance.blockCur;
        Assert.Equal(12101033u, first.blockID);
        Assert.Equal(12101034u, BlockCtrl.instance.blockNext.blockID);
        Assert.Equal(new Vector3(0, 0, 30), BlockCtrl.instance.blockNext.transform.position);

        // block_a's door is at z 31: crossing it makes block_a current and prepares the next one
        // (the ploy's second step, block_a again) at its far end. A second hit on the door while
        // that block is being built changes nothing.
        while (BlockCtrl.instance.blockCur == first) EngineLoop.RunFrames(1);
        BlockEnterDoor door = BlockCtrl.instance.blockCur.GetComponentInChildren<BlockEnterDoor>();
        door.OnTrigger(door.m_enterTrigger);
        RunTo(2.8f);
        ABlock cur = BlockCtrl.instance.blockCur;
        Assert.Same(door.m_block, cur);
        Assert.Equal(new Vector3(0, 0, 210), BlockCtrl.instance.blockNext.transform.position);
        Assert.NotNull(Placed<ObsBarrierA>(4, 20));
        Assert.NotNull(Placed<Zombie_girl>(-4, 115));
        Vector3 hero = Hero.transform.position, cam = GameCtrl.Instance.mainCamera.transform.position;
        Assert.InRange(hero.z, 36f, 40f);
        Assert.InRange(hero.z - cam.z, 4f, 12f);

        // At the second block_a's door the first block goes back to its pool; the third step
        // is block_b, the boss's block.
        RunTo(14.2f);
        Assert.True(Pooled(first));
        Assert.Equal(12101035u, BlockCtrl.instance.blockNext.blockID);
    }

    [Theory]
    [InlineData("0.6 key A\n1.0 key D\n1.0 key D\n1.6 key W\n2.2 key S")]
    [InlineData("0.6 swipe left\n1.0 swipe right\n1.0 swipe right\n1.6 swipe up\n2.2 swipe down")]
    public void KeysAndSwipesChangeLaneJumpAndSlide(string script)
    {
        Play(script);
        RunTo(0.9f);
        Assert.Equal(Hero.Lane.leftMain, Hero.curLane);
        Assert.Equal(-4f, Hero.transform.position.x, 2);
        RunTo(1.5f);
        Assert.Equal(Hero.Lane.rightMain, Hero.curLane);
        Assert.Equal(4f, Hero.transform.position.x, 2);
        Assert.True(GameObject.Find("HeroHP").transform.localPosition.x > 0);
        RunTo(1.8f);
        Assert.True(Hero.transform.position.y > 1);
        RunTo(2.3f);
        Assert.Equal(0f, Hero.transform.position.y, 2);
        Assert.Equal(HeroAnimationCtrl.AnimationState.slide, Hero.anictrl.aniState);
        Assert.Equal(3u, Info.HerCurHP);
    }

    [Fact]
    public void CoinsAreCountedAndScored()
    {
        Play("");
        RunTo(2.4f);
        PanelGameInfoCtrl hud = Panel<PanelGameInfoCtrl>("PanelGameInfo");
        float scoreBefore = Info.GetResultScore() - Info.RaceDistance * Info.FlyS * Info.CoinS;
        RunTo(3.5f);
        Assert.Equal(5u, Info.CoinNum);
        Assert.Equal("5", hud.lblCoinCount.text);
        Assert.Equal(0f, scoreBefore);
        Assert.Equal(5 * Info.DoubleScoreProportion * Info.CoinS, Info.GetResultScore() - Info.RaceDistance * Info.FlyS * Info.CoinS, 3);
        Assert.Equal("" + (uint)Info.GetResultScore(), hud.lblRaceDistance.text);
    }

    [Fact]
    public void TimedPowerUpsShowTheirIconForTenPlusThreeSecondsAShopLevel()
    {
        // Left lane from the start: magnet, big jump, double score, shield; then the clear middle.
        Play("0.5 key A\n4.6 key D", d => { d.MagnetLevel = 1; d.BigJumpLevel = 2; d.DoubleScoreLevel = 0; d.HuDunLevel = 1; });
        string[] icons = { "item/PanelItemMagnet", "item/PanelItemBigJump", "item/PanelItemDoubleScore", "item/PanelItemHuDun" };
        float[] shown = new float[4], hidden = new float[4];
        bool doubled = false, pulled = false;
        while (Time.time < 21f)
        {
            EngineLoop.RunFrames(1);
            for (int i = 0; i < 4; i++)
            {
                if (shown[i] == 0 && Boot.Shown(icons[i])) shown[i] = Time.time;
                if (shown[i] != 0 && hidden[i] == 0 && !Boot.Shown(icons[i])) hidden[i] = Time.time;
            }
            doubled |= Flag(PlayerFlag.PFlag.DoubleScore) && Info.DoubleScoreProportion == 4
                && Panel<PanelGameInfoCtrl>("PanelGameInfo").lblCoinScoreRatio.text == "X4";
            // The magnet pulls the middle lane's coins to the hero on the left lane.
            pulled |= Hero.curLane == Hero.Lane.leftMain && Info.CoinNum > 0;
        }
        float[] expected = { 13, 16, 10, 13 };
        for (int i = 0; i < 4; i++)
        {
            Assert.True(shown[i] > 2 && shown[i] < 5, icons[i] + " shown at " + shown[i]);
            Assert.Equal(expected[i], hidden[i] - shown[i], 1);
        }
        Assert.True(doubled);
        Assert.True(pulled);
        Assert.False(Flag(PlayerFlag.PFlag.Magnet) || Flag(PlayerFlag.PFlag.BigJump) || Flag(PlayerFlag.PFlag.DoubleScore) || Flag(PlayerFlag.PFlag.HuDun));
        Assert.Equal(2f, Info.DoubleScoreProportion);
        Assert.False(Hero.transform.Find("Magnet_Coin").gameObject.activeSelf);
    }

    [Fact]
    public void DoubleScoreDoublesTheCoinWeightOnce()
    {
        // The left lane through both block_a's pickups: the second double score (z 236) comes
        // while the first (z 56, 13 s at shop level 1) lasts, and only renews it.
        Play("0.5 key A\n4.6 key D\n13.9 key A\n16 key D", d => d.DoubleScoreLevel = 1);
        RunTo(15.8f);
        Assert.True(Flag(PlayerFlag.PFlag.DoubleScore));
        Assert.Equal(4f, Info.DoubleScoreProportion);

        // A death while it lasts (the pit) halves it once.
        Play("0.5 key A\n4.6 key D\n7.9 key D");
        RunTo(9.5f);
        Assert.True(Boot.Shown("PanelGameDieMenu"));
        Assert.Equal(2f, Info.DoubleScoreProportion);
    }

    [Fact]
    public void FlyLiftsTheHeroOverTheRoadUntilItsTimeEnds()
    {
        // Right lane for the fly pickup at block_a's start; the middle lane while flying.
        Play("1.5 key D\n5 key A");
        RunTo(2.4f);
        Assert.Equal(HeroState.Run, State);
        float start = 0;
        while (State != HeroState.Fly && Time.time < 3.5f) EngineLoop.RunFrames(1);
        start = Time.time;
        Assert.Equal(HeroState.Fly, State);
        Assert.True(Boot.Shown("item/PanelItemFly"));
        RunTo(start + 5);
        Assert.InRange(Hero.transform.position.y, 5f, 7f);
        Assert.True(Info.CoinNum > 0, "fly coins are collected in the air");
        while (State == HeroState.Fly && Time.time < start + 12) EngineLoop.RunFrames(1);
        Assert.Equal(10f, Time.time - start, 1);
        Assert.Equal(HeroState.Run, State);
        RunTo(Time.time + 1.5f);
        Assert.False(Boot.Shown("item/PanelItemFly"));
        Assert.Equal(0f, Hero.transform.position.y, 2);
        Assert.Equal(3u, Info.HerCurHP);
    }

    [Fact]
    public void CarModeLastsUntilItsEndPickup()
    {
        // Left lane after the shield: the car at block_a's 55, its end at 75; then the middle.
        Play("4.6 key A\n7.2 key D", d => d.CarLevel = 1);
        while (State != HeroState.Car && Time.time < 6.5f) EngineLoop.RunFrames(1);
        float start = Time.time;
        Assert.Equal(HeroState.Car, State);
        Assert.True(Boot.Shown("PanelCarMode"));
        Assert.True(Boot.Shown("item/PanelItemJiuwei"));
        Assert.True(PlayerFlag.instance.isInvincible());
        RunTo(7.2f);
        Assert.Equal(HeroState.Run, State);
        Assert.False(PlayerFlag.instance.isInvincible());
        while (Boot.Shown("item/PanelItemJiuwei") && Time.time < start + 14) EngineLoop.RunFrames(1);
        Assert.Equal(13f, Time.time - start, 1);
        Assert.False(Boot.Shown("PanelCarMode"));
        Assert.Equal(3u, Info.HerCurHP);
    }

    [Fact]
    public void ShootFiresBulletsThatKillAZombieUntilShootEnd()
    {
        // Left lane after the car's end: shoot at block_a's 95, a zombie at 115, shoot end at 130.
        Play("7.1 key A");
        RunTo(7.5f);
        Zombie_girl zombie = Placed<Zombie_girl>(-4, 115);
        Assert.NotNull(zombie);
        RunTo(8.6f);
        Assert.Equal(HeroState.Shoot, State);
        Assert.True(Hero.GetComponentInChildren<WeaponManager>().isShootting);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<zidan>());
        // The bullets reach the zombie before the hero does.
        while (!Pooled(zombie) && Hero.transform.position.z < 140) EngineLoop.RunFrames(1);
        Assert.True(Pooled(zombie));
        Assert.True(Hero.transform.position.z < 143, "killed at hero z " + Hero.transform.position.z);
        RunTo(10.6f);
        Assert.Equal(HeroState.Run, State);
        Assert.False(Hero.GetComponentInChildren<WeaponManager>().isShootting);
        Assert.Equal(3u, Info.HerCurHP);
    }

    [Fact]
    public void FastMoveRunsThreeTimesAsFastForASecond()
    {
        // Right lane after the pit: fast move at block_a's 125.
        Play("9.1 key D");
        while (State != HeroState.FastMove && Time.time < 10.5f) EngineLoop.RunFrames(1);
        Assert.Equal(HeroState.FastMove, State);
        float start = Time.time, z = Hero.transform.position.z;
        EngineLoop.RunSeconds(0.2f);
        Assert.InRange(Hero.transform.position.z - z, 0.2f * 3 * 15, 0.2f * 3 * 17);
        while (State == HeroState.FastMove && Time.time < start + 2) EngineLoop.RunFrames(1);
        Assert.Equal(HeroState.Run, State);
        Assert.InRange(Time.time - start, 0.8f, 1.1f);
    }

    [Fact]
    public void LeftRunKeepsTheLaneButJumps()
    {
        // Left lane after the shoot end: left run at block_a's 150.
        Play("10.7 key A\n12.0 key D\n12.3 key W");
        // The camera eases into the left run's view.
        Transform cam = GameCtrl.Instance.mainCamera.transform;
        RunTo(11.5f);
        float x = cam.position.x, step = 0;
        while (Time.time < 11.9f)
        {
            EngineLoop.RunFrames(1);
            step = Mathf.Max(step, Mathf.Abs(cam.position.x - x));
            x = cam.position.x;
        }
        Assert.Equal(HeroState.LeftRun, State);
        Assert.InRange(step, 0.1f, 1f);
        RunTo(12.25f);
        Assert.Equal(Hero.Lane.leftMain, Hero.curLane);
        Assert.Equal(-4f, Hero.transform.position.x, 2);
        RunTo(12.5f);
        Assert.True(Hero.transform.position.y > 1);
    }

    [Fact]
    public void RandomItemCarriesOneOfTheGoods()
    {
        // Right lane after the moving car: the random item at block_a's 85.
        Play("6.7 key D");
        RunTo(6.8f);
        ItemRandom item = Placed<ItemRandom>(4, 85);
        JRActor[] held = item.GetComponentsInChildren<JRActor>();
        Assert.Equal(2, held.Length);
        JRActor goods = held[1];
        Assert.Contains(goods.GetType().Name, new[] { "BigJump", "GoodsFly", "HuDun", "Magnet", "DoubleScore", "NullPos" });
        RunTo(8.0f);
        // A pickup the hero ran through went back to its pool; nothing is picked up from an empty place.
        Assert.Equal(!(goods is NullPos), Pooled(goods));
    }

    [Fact]
    public void ObstaclesAndZombiesHurtUnlessTheHeroSlides()
    {
        // Right lane after the fly pickup: barrier at block_a's 20, fences 32, zombie 44, moving car 65.
        Play("2.75 key D\n4.0 key S\n4.9 key S");
        RunTo(3.0f);
        Zombie_girl zombie = Placed<Zombie_girl>(4, 44);
        MoveCar car = Placed<MoveCar>(4, 65);
        while (Info.HerCurHP == 3 && Time.time < 3.8f) EngineLoop.RunFrames(1);
        Assert.Equal(2u, Info.HerCurHP);
        Assert.True(ThinksquirrelSoftware.Utilities.CameraShake.instance.isShaking);
        RunTo(4.6f);
        Assert.Equal(2u, Info.HerCurHP);
        RunTo(5.3f);
        Assert.Equal(2u, Info.HerCurHP);
        Assert.True(Pooled(zombie));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<ParticleSystemCtrl>());
        // The car starts towards the hero as it comes into the hero's mover trigger.
        while (Info.HerCurHP == 2 && Time.time < 7) EngineLoop.RunFrames(1);
        Assert.Equal(1u, Info.HerCurHP);
        Assert.True(car.transform.localPosition.z < 63, "the car moved to " + car.transform.localPosition.z);
    }

    [Fact]
    public void TheShieldTakesOneHitForABonusOfItsRound()
    {
        // Left lane for the shield at block_a's 34, then the right lane into the moving car; the
        // pit ends the run, and the settlement's restart starts a new round.
        Play("0.5 key A\n4.6 key D\n5.2 key D\n7.0 key A\n7.9 key D\n"
            + "9.5 click PanelGameDieMenu(Clone)/btnBack\n10.0 click PanelJieSuanMenu(Clone)/btnRestart");
        RunTo(3.0f);
        MoveCar car = Placed<MoveCar>(4, 65);
        RunTo(4.6f);
        Assert.True(Flag(PlayerFlag.PFlag.HuDun));
        while (Flag(PlayerFlag.PFlag.HuDun) && Time.time < 7) EngineLoop.RunFrames(1);
        Assert.False(Flag(PlayerFlag.PFlag.HuDun));
        Assert.Equal(3u, Info.HerCurHP);
        Assert.Equal(HeroState.Run, State);
        Assert.True(Pooled(car));
        Assert.Equal(200 * Info.CoinS, Bonus, 1);
        RunTo(10.5f);
        Assert.Equal(HeroState.Run, State);
        Assert.Equal(0f, Bonus, 1);
    }

    /// <summary>The result score's part that neither coins nor distance give.</summary>
    static float Bonus { get { return Info.GetResultScore() - (Info.CoinNum * Info.DoubleScoreProportion + Info.RaceDistance * Info.FlyS) * Info.CoinS; } }

    [Fact]
    public void ThePitEndsTheRun()
    {
        // Right lane after the random item: the pit at block_a's 105.
        Play("7.9 key D");
        RunTo(9.3f);
        Assert.True(Boot.Shown("PanelGameDieMenu"));
        Assert.False(Boot.Shown("PanelGameInfo"));
        Assert.Null(Hero.GetCurState());
        Assert.Equal(HeroAnimationCtrl.AnimationState.dead, Hero.anictrl.aniState);
        Assert.Equal(3u, Info.HerCurHP);
    }

    [Fact]
    public void DeathReviveForCoinsAndTheSettlement()
    {
        // Five coins, then the right lane's barrier, fences and zombie take the three HP.
        string dir = Play("3.4 key D\n6.0 click btnRelive\n7.7 key D\n9.5 click btnRelive\n"
            + "9.8 click PanelGameDieMenu(Clone)/btnBack\n10.3 click PanelJieSuanMenu(Clone)/btnBack", d => d.money = 600);
        RunTo(5.5f);
        Assert.True(Boot.Shown("PanelGameDieMenu"));
        Assert.True(Boot.Shown("PanelCountDown"));
        Assert.Equal("500", Panel<PanelGameDieMenuCtrl>("PanelGameDieMenu").price.text);
        Assert.Equal(605, Boot.Saved(dir).money);

        // Revived for 500 at the nearest revive point, block_a's 60 (z 90).
        RunTo(6.03f);
        Assert.Equal(105, Boot.Saved(dir).money);
        Assert.False(Boot.Shown("PanelGameDieMenu"));
        Assert.True(Boot.Shown("PanelGameInfo"));
        Assert.Equal(HeroState.Run, State);
        Assert.Equal(3u, Info.HerCurHP);
        Assert.Equal(0f, Hero.transform.position.x, 2);
        Assert.InRange(Hero.transform.position.z, 90f, 91.5f);

        // The pit ends it again (8.7 s); the second revive costs 1000, more than the balance. The
        // first countdown's tick ended with its panel, so the second counts one a second.
        RunTo(9.4f);
        Assert.True(Boot.Shown("PanelGameDieMenu"));
        Assert.Equal("9", Panel<PanelCountDownCtrl>("PanelCountDown").lableShow.text);
        Assert.Equal("1000", Panel<PanelGameDieMenuCtrl>("PanelGameDieMenu").price.text);
        RunTo(9.6f);
        Assert.True(Boot.Shown("PanelnoMoney"));
        Assert.Null(Hero.GetCurState());
        Assert.Equal(105, Boot.Saved(dir).money);

        RunTo(9.9f);
        Assert.True(Boot.Shown("PanelJieSuanMenu"));
        Assert.False(Boot.Shown("PanelGameDieMenu"));
        PanelJieSuanMenuCtrl end = Panel<PanelJieSuanMenuCtrl>("PanelJieSuanMenu");
        Assert.Equal("" + (int)Info.GetResultScore(), end.lblThisDistance.text);
        Assert.True(Info.RaceDistance > 50);

        RunTo(10.4f);
        Assert.False(Boot.Shown("PanelJieSuanMenu"));
        Assert.True(Boot.Shown("PanelGameMenu"));
        Assert.Equal("105", WindowMgr.instance.pgm.lblCoinCount.text);
        Assert.Equal(HeroState.Start, State);
        Assert.Equal(Vector3.zero, Hero.transform.position);
    }

    [Fact]
    public void TheDieCountdownEndsInTheSettlementAndRestartPlaysAgain()
    {
        string dir = Play("3.4 key D\n15.0 click PanelJieSuanMenu(Clone)/btnRestart");
        RunTo(5.3f);
        Assert.Equal("9", Panel<PanelCountDownCtrl>("PanelCountDown").lableShow.text);
        Assert.Equal(5, Boot.Saved(dir).money);
        RunTo(13.9f);
        Assert.True(Boot.Shown("PanelGameDieMenu"));
        RunTo(14.5f);
        Assert.False(Boot.Shown("PanelGameDieMenu"));
        Assert.True(Boot.Shown("PanelJieSuanMenu"));
        PanelJieSuanMenuCtrl end = Panel<PanelJieSuanMenuCtrl>("PanelJieSuanMenu");
        Assert.Equal("5", end.lblCoinCount.text);
        Assert.Equal("" + (int)Info.GetResultScore(), end.lblThisDistance.text);

        RunTo(15.3f);
        Assert.False(Boot.Shown("PanelJieSuanMenu"));
        Assert.False(Boot.Shown("PanelGameMenu"));
        Assert.True(Boot.Shown("PanelGameInfo"));
        Assert.Equal(HeroState.Run, State);
        Assert.InRange(Hero.transform.position.z, 1f, 6f);
        Assert.Equal(0u, Info.CoinNum);
        Assert.Equal(3u, Info.HerCurHP);
        Assert.Equal(5, Boot.Saved(dir).money);
    }

    [Fact]
    public void PauseStopsTheRunAndResumeCountsDownThreeSeconds()
    {
        Play("1 click objPause\n2 click objPause");
        RunTo(1.1f);
        PanelGameInfoCtrl hud = Panel<PanelGameInfoCtrl>("PanelGameInfo");
        Assert.True(Info.isPaused);
        Assert.Equal(0f, GameCtrl.Instance.TimeScale);
        Assert.Equal("Play", hud.lblPause.text);
        float z = Hero.transform.position.z;
        RunTo(2.1f);
        Assert.True(Boot.Shown("PanelCountDown"));
        RunTo(4.9f);
        Assert.True(Info.isPaused);
        Assert.Equal(z, Hero.transform.position.z);
        RunTo(5.2f);
        Assert.False(Info.isPaused);
        Assert.False(Boot.Shown("PanelCountDown"));
        Assert.Equal("Pause", hud.lblPause.text);
        Assert.True(Hero.transform.position.z > z + 1);
    }
}
