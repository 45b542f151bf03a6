/*
 * Covers three mechanisms outside the menus. A level layout makes a round trip through the
 * encoder, a real file and the runtime decoder. The shader LOD level follows the frame time and is
 * stored in env.ini. Starting the profiler clock clears its record list and sets the zero point
 * for the records that follow.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MiscTests
{
    [Fact]
    public void LayoutWrittenByTheWriterReadsBackEqual()
    {
        // Written from the project's root, where the level tool runs, into SAVE_PATH; read back
        // through the engine's Resources folders.
        EngineLoop.Reset();
        string root = AppContext.BaseDirectory, cwd = Directory.GetCurrentDirectory();
        while (!Directory.Exists(Path.Combine(root, "Assets"))) root = Path.GetDirectoryName(root);
        ActorConfig.IncubatorData coin = new ActorConfig.IncubatorData { typeId = 5 };
        ActorConfig.IncubatorData car = new ActorConfig.IncubatorData { typeId = 7, createType = 101,
            position = new Vector3(1, 2, 3), rotation = Quaternion.Euler(0, 90, 0), ExtraData = new byte[] { 9, 8, 7 } };
        ActorConfig cfg = new ActorConfig("LevelConfig_1");
        cfg.incubators.Add(new ActorConfig.IncubatorConfig(new[] { coin, car }, new Vector3(0, 0, 10), Quaternion.identity, 2));
        cfg.incubators.Add(new ActorConfig.IncubatorConfig(new[] { coin }, new Vector3(-2, 0, 20), Quaternion.Euler(0, 180, 0), 3));
        // An incubator without data entries is not written, nor counted.
        cfg.incubators.Add(new ActorConfig.IncubatorConfig(new ActorConfig.IncubatorData[0], new Vector3(0, 0, 30), Quaternion.identity, 4));
        ActorConfig back;
        // Encode writes relative to the current directory, so that directory is switched to the
        // root. The finally block restores it even if encoding throws.
        try { Directory.SetCurrentDirectory(root); ActorConfigUtil.Encode(cfg); back = ActorConfigUtil.DecodeForRuntime("LevelConfig_1"); }
        finally
        {
            // Removes the written file so the project tree is left as it was.
            File.Delete(Path.Combine(root, ActorConfigUtil.SAVE_PATH, "LevelConfig_1.bytes"));
            Directory.SetCurrentDirectory(cwd);
        }
        // Two of the three come back, in the order they were added.
        Assert.Equal(2, back.incubators.Count);
        for (int i = 0; i < 2; i++)
        {
            ActorConfig.IncubatorConfig a = cfg.incubators[i], b = back.incubators[i];
            Assert.Equal((a.position, a.rotation, a.group, a.datas.Length), (b.position, b.rotation, b.group, b.datas.Length));
            // Groups 2 and 3 hold one incubator each, so each incubator is first in its own
            // group's list.
            Assert.Same(b, back.incubatorsByGroup[b.group][0]);
        }
        ActorConfig.IncubatorData c = back.incubators[0].datas[0], s = back.incubators[0].datas[1];
        // An entry that sets only typeId decodes with the default create type and no extra data.
        Assert.Equal((5, ActorConfig.DefaultCreateType, false), (c.typeId, c.createType, c.HasExtraData));
        Assert.Equal((7, (short)101, car.position, car.rotation), (s.typeId, s.createType, s.position, s.rotation));
        Assert.Equal(new byte[] { 9, 8, 7 }, s.ExtraData);
    }

    [Fact]
    public void ShaderLodStepsWithTheFrameTimeAndIsKeptInEnvIni()
    {
        string data = Boot.Start();
        EngineLoop.FrameSeconds = 0.05f;    // 20 fps: a step down each three seconds
        EngineLoop.RunSeconds(3.2f);
        // Each 3.2 s stretch at 20 fps lowers the level one step: first to 310, then to 300.
        Assert.Equal(310, Shader.globalMaximumLOD);
        EngineLoop.RunSeconds(3.2f);
        Assert.Equal(300, Shader.globalMaximumLOD);
        EngineLoop.FrameSeconds = 0.01f;    // 100 fps: a step up
        EngineLoop.RunSeconds(3.2f);
        // The steps are uneven: one step up from 300 gives 310, while one step up from 310 gives
        // 600.
        Assert.Equal(310, Shader.globalMaximumLOD);
        // The level is kept in the data folder's env.ini.
        Assert.Contains("lodLevel=310", File.ReadAllText(Path.Combine(data, "env.ini")));

        // The next start takes the kept level and steps up from it.
        Boot.Start(data, "");
        // One frame is enough for the kept level to be applied.
        EngineLoop.RunFrames(1);
        Assert.Equal(310, Shader.globalMaximumLOD);
        EngineLoop.FrameSeconds = 0.01f;
        EngineLoop.RunSeconds(3.2f);
        Assert.Equal(600, Shader.globalMaximumLOD);
    }

    [Fact]
    public void StartingTheProfilerClockDropsEarlierRecords()
    {
        Boot.Start();
        EngineLoop.RunSeconds(1);
        GameProfiller p = GameProfiller.Instance;
        p.inpuCtrlToRecordList(InputCtrl.InputType.swipeUp);
        // Starting the clock drops the swipe recorded just before it.
        p.StartGameTime();
        Assert.Empty(p.RecordList);
        EngineLoop.RunSeconds(1);
        p.inpuCtrlToRecordList(InputCtrl.InputType.swipeLeft);
        p.QteResultToRecordList(EQTEResultType.COOL);
        Assert.Equal(2, p.RecordList.Count);
        // Record times are measured from StartGameTime, so one second later reads 1.0.
        Assert.Equal(1f, p.RecordList[0].time, 3);
        Assert.Equal(InputCtrl.InputType.swipeLeft, ((RecInput)p.RecordList[0]).op);
        Assert.Equal(EQTEResultType.COOL, ((RecQteResult)p.RecordList[1]).type);
    }
}
