using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A run meets boss 1 (ABlock.AddBoss) and the hero's trigger starts the fight: the camera flies
/// to the QTE view, each team of the chain shows its QTE panel, the script plays it, and the
/// fight ends with the boss killed (the run goes on) or the hero dead (the die menu).
/// </summary>
[Collection("Engine")]
public class BossFightTests
{
    class Heard : IEventListener
    {
        public List<uint> ids = new List<uint>();
        public int GetListenerPriority(uint id) { return 0; }
        public bool HandleEvent(uint id, object a, object b) { ids.Add(id); return false; }
    }

    /// <summary>Runs until the panel shows (again), then plays the script's lines, timed from then.</summary>
    static void Play(string panel, string script)
    {
        for (int i = 0; i < 500 && Boot.Shown(panel); i++) EngineLoop.Frame();
        for (int i = 0; i < 500 && !Boot.Shown(panel); i++) EngineLoop.Frame();
        Assert.True(Boot.Shown(panel), panel);
        string lines = "";
        foreach (string l in script.Split(';'))
        {
            int sp = l.IndexOf(' ');
            lines += (Time.time + float.Parse(l.Substring(0, sp), CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture) + l.Substring(sp) + "\n";
        }
        Script.Parse(lines).Start();
    }

    // Slide up early; click in the COOL band; press and release in theirs; seven taps; four turns;
    // the shape V.
    static readonly string[] Win = {
        "PanelQteSlide|0.3 swipe up",
        "PanelQteClick|2 tap 480 320",
        "PanelQtePress|1.2 press 480 320 1",
        "PanelQteMultiClick|0.1 tap 480 320;0.3 tap 480 320;0.5 tap 480 320;0.7 tap 480 320;0.9 tap 480 320;1.1 tap 480 320;1.3 tap 480 320",
        "PanelQteMultiSlide|0.2 swipe up;0.6 swipe down;1 swipe up;1.4 swipe down;1.8 swipe up",
        "PanelQteComplex|0.5 trace gestV",
    };

    // The slide is won, then the click is missed three times: each miss costs the hero 1 HP of 3.
    static readonly string[] Lose = {
        "PanelQteSlide|0.3 swipe up",
        "PanelQteClick|0.1 tap 480 320",
        "PanelQteClick|0.1 tap 480 320",
        "PanelQteClick|0.1 tap 480 320",
    };

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FightRunsFromTheHerosTriggerToItsEnd(bool win)
    {
        Boot.Start(Boot.Seed(d => d.money = 600), "1 click btnStart");
        EngineLoop.RunSeconds(2);
        Hero hero = GameCtrl.Instance.hero;
        NormalCamera camera = GameCtrl.Instance.mainCamera;
        Assert.Equal(HeroState.Run, hero.GetCurState().GetStateID());
        Heard heard = new Heard();
        foreach (uint id in new[] { GameEvent.entryBossQte, GameEvent.finishShowBossQte, GameEvent.exitBossQte, GameEvent.finishShowNormalCam })
            GameLogic.Instance.AttachListenerNow(heard, id);

        BlockCtrl.instance.blockCur.AddBoss(1);
        BossQteCtrl boss = Object.FindObjectOfType<BossQteCtrl>();
        boss.OnTrigger(boss.heroTrigger);
        Assert.Null(hero.GetCurState());
        Assert.Null(camera.GetCurState());
        Assert.Equal(BossQteState.Enter, boss.GetCurState().GetStateID());

        bool killed = false;
        EngineLoop.BeforeFrame += () => killed |= boss.animation.IsPlaying("boss_die");
        foreach (string step in win ? Win : Lose)
        {
            Play(step.Split('|')[0], step.Split('|')[1]);
            Assert.Equal(BossQteState.Playing, boss.GetCurState().GetStateID());
            Assert.True(boss.qteCamera.gameObject.activeSelf && !hero.gameObject.activeSelf && !camera.gameObject.activeSelf);
        }
        EngineLoop.RunSeconds(5);

        List<RecBase> records = GameProfiller.Instance.RecordList;
        uint[] played = records.OfType<RecQte>().Select(r => r.qte.id).ToArray();
        EQTEResultType[] grades = records.OfType<RecQteResult>().Select(r => r.type).ToArray();
        Assert.True(hero.gameObject.activeSelf && camera.gameObject.activeSelf && !boss.qteCamera.gameObject.activeSelf);
        Assert.NotNull(WindowMgr.instance.GetWindow("PanelQteResult"));
        if (win)
        {
            Assert.Equal(new uint[] { 301, 302, 303, 304, 305, 306 }, played);
            Assert.All(grades, g => Assert.Equal(EQTEResultType.COOL, g));
            Assert.True(killed);
            Assert.Equal(new[] { GameEvent.entryBossQte, GameEvent.finishShowBossQte, GameEvent.exitBossQte, GameEvent.finishShowNormalCam }, heard.ids);
            Assert.Null(boss.GetCurState());
            Assert.Equal(HeroState.Run, hero.GetCurState().GetStateID());
            Assert.Equal(3u, GameInfoData.instance.HerCurHP);
            Assert.False(Boot.Shown("PanelGameDieMenu"));
        }
        else
        {
            Assert.Equal(new uint[] { 301, 302, 302, 302 }, played);
            Assert.Equal(new[] { EQTEResultType.COOL, EQTEResultType.FAIL, EQTEResultType.FAIL, EQTEResultType.FAIL }, grades);
            Assert.False(killed);
            Assert.Equal(new[] { GameEvent.entryBossQte, GameEvent.finishShowBossQte }, heard.ids);
            Assert.Equal(0u, GameInfoData.instance.HerCurHP);
            Assert.True(Boot.Shown("PanelGameDieMenu"));
            // The first block has no revive point: the revive restarts the run with full HP.
            Script.Parse((Time.time + 0.1f).ToString(CultureInfo.InvariantCulture) + " click btnRelive").Start();
            EngineLoop.RunSeconds(0.5f);
            Assert.Equal(HeroState.Run, hero.GetCurState().GetStateID());
            Assert.Equal(3u, GameInfoData.instance.HerCurHP);
        }
    }
}
