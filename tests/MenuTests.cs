/*
 * Plays the menus through scripted clicks and keys at set game times, starting from a save seeded
 * with a known balance and known levels. After each stretch of game time, the tests check which
 * panels are shown, GameCtrl's hero and character, and the save as read back from disk. Each
 * check's time falls between two script lines, so it sees the effect of the earlier line.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus from the main menu through the player's script: shop, hero choice, missions, save
/// data and settings.
/// </summary>
[Collection("Engine")]
public class MenuTests
{

    [Fact]
    public void ShopBuysTheNextLevelWhileTheBalanceCovers()
    {
        string dir = Boot.Seed(d => { d.money = 5000; d.CarLevel = 5; });
        Boot.Start(dir, "1 click btnShangdian\n2 click btnItemFly\n3 click btnItemFly\n4 click btnItemFly\n" +
            "6 click btnItemCar\n7 click btnBack\n8 click btnShangdian\n9 click btnRestart\n10.2 key D");
        EngineLoop.RunSeconds(1.5f);
        Assert.True(Boot.Shown("PanelshangdianMenu"));
        EngineLoop.RunSeconds(3.2f);
        // Two fly levels cost 4300 of the 5000. The third click, at 4 s, finds 700 short of the
        // 9500 price, so PanelnoMoney is raised instead of a purchase.
        Assert.Equal(700, Boot.Saved(dir).money);
        Assert.Equal(2, Boot.Saved(dir).FlyLevel);
        Assert.Equal("9500", WindowMgr.instance.psd.itemFlyBuy.text);
        Assert.True(Boot.Shown("PanelnoMoney"));
        EngineLoop.RunSeconds(2f);
        Assert.False(Boot.Shown("PanelnoMoney"));
        // The car click at 6 s buys nothing: both the money and CarLevel are unchanged.
        Assert.Equal((700, 5), (Boot.Saved(dir).money, Boot.Saved(dir).CarLevel));
        EngineLoop.RunSeconds(0.8f);
        Assert.True(Boot.Shown("PanelGameMenu"));
        Assert.False(Boot.Shown("PanelshangdianMenu"));
        EngineLoop.RunSeconds(2f);
        // At 9.5 s the restart click at 9 s has begun the run.
        Assert.True(Boot.Shown("PanelGameInfo"));
        Assert.False(Boot.Shown("PanelshangdianMenu") || Boot.Shown("PanelGameMenu"));
        // The fly pickup on block_a's right lane: level 2 flies 10 + 3 x 2 s.
        while (GameInfoData.instance.HeroFlyDur <= 0 && Time.time < 13) EngineLoop.RunFrames(1);
        // Compared to one decimal place.
        Assert.Equal(16f, GameInfoData.instance.HeroFlyDur, 1);
    }

    [Fact]
    public void AHeroNotOwnedIsBoughtBeforeItRuns()
    {
        string dir = Boot.Seed(d => d.money = 60000);
        Boot.Start(dir, "1 click right_button\n2 click btnStart\n3 click btnRelive\n4 click btnBack\n" +
            "5 click left_button\n5.5 click left_button\n6 click left_button\n7 click btnStart\n8 click btnRelive");
        EngineLoop.RunSeconds(2.5f);
        Assert.True(Boot.Shown("PanelBuyHero"));
        EngineLoop.RunSeconds(1f);
        // The first hero tried costs more than the 60000 held, so the buy click brings up
        // PanelnoMoney.
        Assert.True(Boot.Shown("PanelnoMoney"));
        EngineLoop.RunSeconds(1f);
        Assert.True(Boot.Shown("PanelGameMenu"));
        Assert.Equal(1, GameCtrl.Instance.curCharacter);
        EngineLoop.RunSeconds(1f);
        Assert.Equal(5, GameCtrl.Instance.curCharacter);
        EngineLoop.RunSeconds(3f);
        Assert.True(Boot.Shown("PanelGameInfo"));
        Assert.False(Boot.Shown("PanelBuyHero"));
        Assert.Equal(3, GameCtrl.Instance.curCharacter);
        Assert.Equal("hero3(Clone)", GameCtrl.Instance.hero.name);
        // The bought hero has started the run near its beginning.
        Assert.InRange(GameCtrl.Instance.hero.transform.position.z, 3f, 10f);
        // Hero 3 cost 50000 of the 60000; hero 2 was never bought.
        Assert.Equal(10000, Boot.Saved(dir).money);
        Assert.True(Boot.Saved(dir).haveCharecter003);
        Assert.False(Boot.Saved(dir).haveCharecter002);
    }

    [Fact]
    public void AMetMissionShowsItsBannerAndTheNextIsSaved()
    {
        // Mission 3: two magnets (block_a's left lane has one; the run meets block_a twice).
        string dir = Boot.Seed(d => d.nowTaskNum = 2);
        Boot.Start(dir, "0.3 click btnStart\n0.5 key A");
        PanelRenWuCtrl missions = GameObject.Find("PanelRenWu").GetComponent<PanelRenWuCtrl>();
        EngineLoop.RunSeconds(0.5f);
        Assert.StartsWith("任务3", missions.label.text);
        while (Boot.Saved(dir).nowTaskNum == 2 && Time.time < 30) EngineLoop.RunFrames(1);
        Assert.Equal(3u, Boot.Saved(dir).nowTaskNum);
        Assert.True(missions.ui.activeSelf);
        Assert.StartsWith("完成任务3", missions.label.text);
        // The completion banner hides again within 2 s.
        EngineLoop.RunSeconds(2f);
        Assert.False(missions.ui.activeSelf);
    }

    [Fact]
    public void ASecondStartReadsBackTheSave()
    {
        string dir = Boot.Seed(d => { d.money = 60000; d.nowTaskNum = 8; });
        Boot.Start(dir, "1 click btnShangdian\n2 click btnItemHuDun\n3 click btnBack\n" +
            "4 click right_button\n4.5 click right_button\n5 click btnStart\n6 click btnRelive");
        EngineLoop.RunSeconds(7f);
        Boot.Start(dir, "1 click right_button\n1.5 click right_button\n2 click btnStart");
        EngineLoop.RunSeconds(0.5f);
        GameData d = GameInfoData.instance.gameDataManager.gameData;
        // 800 for the first shield level and 50000 for hero 3, both bought during the first start.
        Assert.Equal(60000 - 800 - 50000, d.money);
        Assert.Equal(1, d.HuDunLevel);
        Assert.True(d.haveCharecter003);
        Assert.Equal(9u, d.nowTaskNum);
        // The label starts at the mission one past the saved count, as with 2 and 3 in the mission
        // test.
        Assert.StartsWith("任务10", GameObject.Find("PanelRenWu").GetComponent<PanelRenWuCtrl>().label.text);
        Assert.Equal(d.money.ToString(), WindowMgr.instance.pgm.lblCoinCount.text);
        EngineLoop.RunSeconds(2f);
        Assert.True(Boot.Shown("PanelGameInfo"));
        // Hero 3 is already owned, so the buy panel is never created.
        Assert.Null(WindowMgr.instance.GetWindow("PanelBuyHero"));
        Assert.Equal("hero3(Clone)", GameCtrl.Instance.hero.name);
        Assert.InRange(GameCtrl.Instance.hero.transform.position.z, 3f, 10f);
    }

    [Fact]
    public void MusicFadesToTheOptionVolume()
    {
        // Nothing in the game calls PlayBGM; its own fade is tested. (MiscTests checks the LOD level
        // kept in env.ini.)
        Boot.Start();
        EngineLoop.RunSeconds(0.5f);
        OptionSetting.instance.MusicVolume = 0.3f;
        BgmManager.Instance.PlayBGM("Sound/bgm");
        EngineLoop.RunSeconds(3f);
        AudioSource music = BgmManager.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // After 3 s of the fade toward 0.3, the volume is only partway there.
        Assert.InRange(music.volume, 0.1f, 0.2f);
        // Played again mid-fade: the fade goes on to the option volume.
        BgmManager.Instance.PlayBGM("Sound/bgm");
        EngineLoop.RunSeconds(4f);
        // The fade ends exactly on the option volume.
        Assert.Equal(0.3f, music.volume);
    }
}
