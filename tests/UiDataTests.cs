using System.IO;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class UiDataTests
{
    [Fact]
    public void ProgressSavedByOneManagerIsReadBackByTheNext()
    {
        EngineLoop.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "ui-save-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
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
        Assert.False(back.haveCharecter002 || back.haveCharecter004 || back.haveCharecter005);
        Assert.Contains("<money>1234</money>", File.ReadAllText(Path.Combine(dir, "tankyWarData.dat")));
        Directory.Delete(dir, true);
    }
}
