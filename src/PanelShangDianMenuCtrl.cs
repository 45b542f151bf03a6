using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Shop panel: each of six power-up buttons buys the next upgrade level for coins, with prices 800,
/// 3500, 9500, 35000 and 95000 for levels 0 to 4.
/// </summary>
public class PanelShangDianMenuCtrl : BaseUI
{
    public GameDataManager  gdm;
    public GameObject       btnItemFly;
    public UILabel          itemFlyBuy;
    
    public GameObject       btnItemCar;
    public UILabel          itemCarBuy;
    
    public GameObject       btnItemMagnet;
    public UILabel          itemMagnetBuy;
    
    public GameObject       btnItemBigJump;
    public UILabel          itemBigJumpBuy;
    
    public GameObject       btnItemDoubleScore;
    public UILabel          itemDoubleScoreBuy;
    
    public GameObject       btnItemHuDun;
    public UILabel          itemHuDunBuy;
    
    public GameObject       btnBack;
    public GameObject       btnRestart;
    /// <summary>
    /// The name returned here is the key WindowMgr uses for this panel, so it must match whatever
    /// other code passes to Show and Hide.
    /// </summary>
    public override string GetName()
    {
        return "PanelGameDieMenu";
    }
    private void Awake()
    {
        // Each missing reference is only logged, so wiring continues and a null button fails at
        // the UIEventListener line below.
        Debug.Log("Awake()  ssss");
        if (null == btnRestart)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnRestart is null");
        }
        if (null == btnItemFly)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnItemFly is null");
        }
        if (null == btnItemCar)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnItemCar is null");
        }
        if (null == btnItemMagnet)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnItemMagnet is null");
        }
        if (null == btnItemBigJump)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnItemBigJump is null");
        }
        if (null == btnItemDoubleScore)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnItemDoubleScore is null");
        }
        if (null == btnItemHuDun)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnItemHuDun is null");
        }
        if (null == itemFlyBuy)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->ItemFlyBuy is null");
        }
        if (null == itemCarBuy)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->ItemCarBuy is null");
        }
        if (null == itemMagnetBuy)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->ItemMagnetBuy is null");
        }
        if (null == itemBigJumpBuy)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->ItemBigJumpBuy is null");
        }
        if (null == itemDoubleScoreBuy)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->ItemDoubleScoreBuy is null");
        }
        if (null == itemHuDunBuy)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->ItemHuDunBuy is null");
        }
        if (null == gdm)
        {
            Log.LogError("PanelGameInfoCtrl::Awake->gdm is null");
        }
        // Handlers are attached once in Awake, so buttons added or replaced later will not
        // respond.
        UIEventListener.Get(btnRestart).onClick = OnBtnRestartClick;
        UIEventListener.Get(btnBack).onClick = OnBtnBackClick;
        UIEventListener.Get(btnItemFly).onClick = OnBtnFlyClick;
        UIEventListener.Get(btnItemCar).onClick = OnBtnCarClick;
        UIEventListener.Get(btnItemMagnet).onClick = OnBtnMagnetClick;
        UIEventListener.Get(btnItemBigJump).onClick = OnBtnBigJumpClick;
        UIEventListener.Get(btnItemDoubleScore).onClick = OnBtnDoubleScoreClick;
        UIEventListener.Get(btnItemHuDun).onClick = OnBtnHuDunClick;
    }
    /// <summary>
    /// Back resets the game state before hiding the panel; unlike restart, it does not start a new
    /// run.
    /// </summary>
    private void OnBtnBackClick(GameObject go) {
        GameCtrl.Instance.GameReset();
        WindowMgr.instance.Hide(this);
    }

    /// <summary>
    /// Shows the short notice panel that closes itself after 1.5 seconds.
    /// </summary>
    private void showRMBPlan()
    {
        WindowMgr.instance.Show("PanelnoMoney");
        UnityEngine.Debug.Log("nomoney");
    }
    /// <summary>
    /// The level in ࡊ selects the price; at level 5 or above no case matches, so the click does
    /// nothing and no notice is shown.
    /// </summary>
    private void OnBtnFlyClick(GameObject go)
    {
        switch (gdm.gameData.ࡊ)
        {
            case 0:
                // The test is strictly greater, so a balance equal to the price is refused: with
                // 800 coins the first upgrade cannot be bought, with 801 it can and leaves 1.
                if (gdm.gameData.mh > 800)
                {
                    // Coins are taken before the level rises and Save runs last, so both changes
                    // are stored together in one save.
                    gdm.gameData.mh -= 800;
                    // The same amount is also reported to GameInfoData, which keeps the spent
                    // total in step with the deducted coins.
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.ࡊ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                if (gdm.gameData.mh > 3500)
                {
                    gdm.gameData.mh -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.ࡊ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                if (gdm.gameData.mh > 9500)
                {
                    gdm.gameData.mh -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.ࡊ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                if (gdm.gameData.mh > 35000)
                {
                    gdm.gameData.mh -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.ࡊ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                if (gdm.gameData.mh > 95000)
                {
                    gdm.gameData.mh -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.ࡊ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level mi.
    /// </summary>
    private void OnBtnCarClick(GameObject go)
    {
        switch (gdm.gameData.mi)
        {
            case 0:
                if (gdm.gameData.mh > 800)
                {
                    gdm.gameData.mh -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.mi += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                if (gdm.gameData.mh > 3500)
                {
                    gdm.gameData.mh -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.mi += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                if (gdm.gameData.mh > 9500)
                {
                    gdm.gameData.mh -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.mi += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                if (gdm.gameData.mh > 35000)
                {
                    gdm.gameData.mh -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.mi += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                if (gdm.gameData.mh > 95000)
                {
                    gdm.gameData.mh -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.mi += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level mj.
    /// </summary>
    private void OnBtnMagnetClick(GameObject go)
    {
        switch (gdm.gameData.mj)
        {
            case 0:
                if (gdm.gameData.mh > 800)
                {
                    gdm.gameData.mh -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.mj += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                if (gdm.gameData.mh > 3500)
                {
                    gdm.gameData.mh -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.mj += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                if (gdm.gameData.mh > 9500)
                {
                    gdm.gameData.mh -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.mj += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                if (gdm.gameData.mh > 35000)
                {
                    gdm.gameData.mh -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.mj += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                if (gdm.gameData.mh > 95000)
                {
                    gdm.gameData.mh -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.mj += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level ࢤ.
    /// </summary>
    private void OnBtnBigJumpClick(GameObject go)
    {
        switch (gdm.gameData.ࢤ)
        {
            case 0:
                if (gdm.gameData.mh > 800)
                {
                    gdm.gameData.mh -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.ࢤ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                if (gdm.gameData.mh > 3500)
                {
                    gdm.gameData.mh -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.ࢤ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                if (gdm.gameData.mh > 9500)
                {
                    gdm.gameData.mh -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.ࢤ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                if (gdm.gameData.mh > 35000)
                {
                    gdm.gameData.mh -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.ࢤ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                if (gdm.gameData.mh > 95000)
                {
                    gdm.gameData.mh -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.ࢤ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level mk.
    /// </summary>
    private void OnBtnDoubleScoreClick(GameObject go)
    {
        switch (gdm.gameData.mk)
        {
            case 0:
                if (gdm.gameData.mh > 800)
                {
                    gdm.gameData.mh -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.mk += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                if (gdm.gameData.mh > 3500)
                {
                    gdm.gameData.mh -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.mk += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                if (gdm.gameData.mh > 9500)
                {
                    gdm.gameData.mh -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.mk += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                if (gdm.gameData.mh > 35000)
                {
                    gdm.gameData.mh -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.mk += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                if (gdm.gameData.mh > 95000)
                {
                    gdm.gameData.mh -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.mk += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level ࣅ.
    /// </summary>
    private void OnBtnHuDunClick(GameObject go)
    {
        switch (gdm.gameData.ࣅ)
        {
            case 0:
                if (gdm.gameData.mh > 800)
                {
                    gdm.gameData.mh -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.ࣅ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                if (gdm.gameData.mh > 3500)
                {
                    gdm.gameData.mh -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.ࣅ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                if (gdm.gameData.mh > 9500)
                {
                    gdm.gameData.mh -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.ࣅ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                if (gdm.gameData.mh > 35000)
                {
                    gdm.gameData.mh -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.ࣅ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                if (gdm.gameData.mh > 95000)
                {
                    gdm.gameData.mh -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.ࣅ += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
    }

    /// <summary>
    /// Reset must come before start so the new run begins from a cleared state.
    /// </summary>
    private void OnBtnRestartClick( GameObject go)
    {
        GameCtrl.Instance.GameReset();
        GameCtrl.Instance.GameStart();
        WindowMgr.instance.Hide(this);
    }
    /// <summary>
    /// Children are switched on and off here, so the panel's contents follow show and hide even
    /// though the root object stays active.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The price labels are set only here and not after a purchase, so a label keeps showing the
    /// old price until Refresh runs again.
    /// </summary>
    public override void Refresh()
    { 
        // The in-game menu and info panels are hidden so they do not draw over the shop.
        WindowMgr.instance.Hide("PanelGameMenu");
        WindowMgr.instance.Hide("PanelGameInfo");
        Debug.Log(gdm);
        // The label prices must match the amounts charged in the click handlers; at level 5 or
        // above the label keeps its last text.
        switch (gdm.gameData.ࡊ)
        {
            case 0:
                itemFlyBuy.coj = "800"; break;
            case 1:
                itemFlyBuy.coj = "3500"; break;
            case 2:
                itemFlyBuy.coj = "9500"; break;
            case 3:
                itemFlyBuy.coj = "35000"; break;
            case 4:
                itemFlyBuy.coj = "95000"; break;
        }

        switch (gdm.gameData.mi)
        {
            case 0:
                itemCarBuy.coj = "800"; break;
            case 1:
                itemCarBuy.coj = "3500"; break;
            case 2:
                itemCarBuy.coj = "9500"; break;
            case 3:
                itemCarBuy.coj = "35000"; break;
            case 4:
                itemCarBuy.coj = "95000"; break;
        }

        switch (gdm.gameData.mj)
        {
            case 0:
                itemMagnetBuy.coj = "800"; break;
            case 1:
                itemMagnetBuy.coj = "3500"; break;
            case 2:
                itemMagnetBuy.coj = "9500"; break;
            case 3:
                itemMagnetBuy.coj = "35000"; break;
            case 4:
                itemMagnetBuy.coj = "95000"; break;
        }

        switch (gdm.gameData.ࢤ)
        {
            case 0:
                itemBigJumpBuy.coj = "800"; break;
            case 1:
                itemBigJumpBuy.coj = "3500"; break;
            case 2:
                itemBigJumpBuy.coj = "9500"; break;
            case 3:
                itemBigJumpBuy.coj = "35000"; break;
            case 4:
                itemBigJumpBuy.coj = "95000"; break;
        }

        switch (gdm.gameData.mk)
        {
            case 0:
                itemDoubleScoreBuy.coj = "800"; break;
            case 1:
                itemDoubleScoreBuy.coj = "3500"; break;
            case 2:
                itemDoubleScoreBuy.coj = "9500"; break;
            case 3:
                itemDoubleScoreBuy.coj = "35000"; break;
            case 4:
                itemDoubleScoreBuy.coj = "95000"; break;
        }

        switch (gdm.gameData.ࣅ)
        {
            case 0:
                itemHuDunBuy.coj = "800"; break;
            case 1:
                itemHuDunBuy.coj = "3500"; break;
            case 2:
                itemHuDunBuy.coj = "9500"; break;
            case 3:
                itemHuDunBuy.coj = "35000"; break;
            case 4:
                itemHuDunBuy.coj = "95000"; break;
        }
    }
}
