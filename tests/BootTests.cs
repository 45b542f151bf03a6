using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BootTests
{
    // The start's boot: tables load, the load coroutine runs, GameExit resets the game and the
    // main menu shows the saved coin count; a second start on the same save reads it back.
    [Fact]
    public void Boot_LoadsTheTablesAndShowsTheMenuWithTheSavedCoins()
    {
        string data = Boot.Start();
        try
        {
            EngineLoop.RunSeconds(1);
            Assert.NotNull(TableData.Single.GetGameBlock(12101033));
            Assert.NotNull(GameCtrl.Instance.hero);
            GameDataManager gdm = GameObject.Find("GameDataManager").GetComponent<GameDataManager>();
            gdm.gameData.money = 1234;
            gdm.Save();

            Boot.Start(data, "");
            EngineLoop.RunSeconds(1);
            PanelGameMenuCtrl menu = WindowMgr.instance.pgm;
            Assert.True(menu.gameObject.activeSelf);
            Assert.Equal("1234", menu.lblCoinCount.text);
            Assert.False(WindowMgr.instance.GetWindow("PanelLoading").gameObject.activeSelf);
        }
        finally
        {
            EngineLoop.Reset();
            Directory.Delete(data, true);
        }
    }
}
