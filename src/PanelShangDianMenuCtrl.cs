/*
 * Runs an upgrade shop: six buttons each raise one level counter in gdm.gameData by paying coins,
 * and six labels show the price of the next level. Awake binds each button once. Every buy handler
 * switches on the current level, checks and subtracts the price, reports the spend to
 * GameInfoData, raises the level and calls gdm.Save, and then calls Refresh so the labels follow
 * the new levels. When coins fall short it shows the PanelnoMoney notice instead. Back resets the
 * game, Restart resets and starts it, and both hide the panel.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PanelShangDianMenuCtrl : BaseUI
{
    /// <summary>
    /// Source of the coin balance and the six level counters that every handler reads and writes;
    /// Save persists them after each purchase.
    /// </summary>
    public GameDataManager  gdm;
    public GameObject       btnItemFly;
    /// <summary>
    /// Price label for the fly upgrade; it and the other five price labels are written only in
    /// Refresh.
    /// </summary>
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
    /// <summary>
    /// Shares GameReset with the back button but also starts a new run.
    /// </summary>
    public GameObject       btnRestart;
    public override string GetName()
    {
        return "PanelshangdianMenu";
    }
    /// <summary>
    /// Each null check only logs and does not return, so the bindings below still run.
    /// </summary>
    private void Awake()
    {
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
        // Assigning with = replaces any handler set earlier on the same listener instead of adding
        // a second one.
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
    /// Resets game state and closes the shop without starting a run.
    /// </summary>
    private void OnBtnBackClick(GameObject go) {
        GameCtrl.Instance.GameReset();
        WindowMgr.instance.Hide(this);
    }

    /// <summary>
    /// Opens the notice by name; PanelnoMoney restarts its 1.5 second timer in OnShow and hides
    /// itself when the timer ends.
    /// </summary>
    private void showRMBPlan()
    {
        WindowMgr.instance.Show("PanelnoMoney");
        UnityEngine.Debug.Log("nomoney");
    }
    /// <summary>
    /// The level in FlyLevel selects the price; at level 5 or above no case matches, so the click does
    /// nothing and no notice is shown.
    /// </summary>
    private void OnBtnFlyClick(GameObject go)
    {
        // Prices rise 800, 3500, 9500, 35000 and 95000 for levels 0 to 4; a successful click moves
        // up exactly one level.
        switch (gdm.gameData.FlyLevel)
        {
            case 0:
                // The test is strict: with exactly 800 coins the purchase fails and the notice
                // appears. Example: 1000 coins at level 0 leave 200 coins and level 1.
                if (gdm.gameData.money > 800)
                {
                    // Balance and level both change before Save, so the saved data holds them
                    // together.
                    gdm.gameData.money -= 800;
                    // Reports the amount spent to GameInfoData; every paying branch pairs this
                    // call with the balance change.
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.FlyLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                // Example: 5000 coins at level 1 become 1500, and after Refresh the label reads
                // 9500.
                if (gdm.gameData.money > 3500)
                {
                    gdm.gameData.money -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.FlyLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                // With exactly 9500 coins this branch shows the notice and the level stays at 2.
                if (gdm.gameData.money > 9500)
                {
                    gdm.gameData.money -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.FlyLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                // Example: 40000 coins at level 3 leave 5000 and raise the level to 4.
                if (gdm.gameData.money > 35000)
                {
                    gdm.gameData.money -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.FlyLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            // Last paying level; afterwards the level is 5, which no case here or in Refresh
            // matches.
            case 4:
                if (gdm.gameData.money > 95000)
                {
                    gdm.gameData.money -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.FlyLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        
        // Runs after success and after failure alike, so the labels are rewritten and the two game
        // panels hidden even when nothing was bought.
        Refresh();
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level CarLevel.
    /// </summary>
    private void OnBtnCarClick(GameObject go)
    {
        // Prices and checks repeat the fly handler level for level, so a price change has to be
        // made in all six handlers and in Refresh.
        switch (gdm.gameData.CarLevel)
        {
            case 0:
                // Example: 900 coins at CarLevel 0 leave 100 coins and CarLevel 1.
                if (gdm.gameData.money > 800)
                {
                    gdm.gameData.money -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.CarLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                // The check is strict, so exactly 3500 coins shows the notice and CarLevel stays
                // 1.
                if (gdm.gameData.money > 3500)
                {
                    gdm.gameData.money -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.CarLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                // Example: 10000 coins at level 2 leave 500 and raise the level to 3.
                if (gdm.gameData.money > 9500)
                {
                    gdm.gameData.money -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.CarLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                // Example: 35001 coins at level 3 leave 1 coin and raise the level to 4.
                if (gdm.gameData.money > 35000)
                {
                    gdm.gameData.money -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.CarLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                // After this purchase CarLevel is 5, and later clicks match no case and change
                // nothing.
                if (gdm.gameData.money > 95000)
                {
                    gdm.gameData.money -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.CarLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        // The label is refreshed after every click, whether or not coins were spent.
        Refresh();
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level MagnetLevel.
    /// </summary>
    private void OnBtnMagnetClick(GameObject go)
    {
        // Same ladder for MagnetLevel; the notice is the only result when the balance does not
        // exceed the price.
        switch (gdm.gameData.MagnetLevel)
        {
            case 0:
                // Example: 800 coins at level 0 are not enough, because 800 is not greater than
                // 800.
                if (gdm.gameData.money > 800)
                {
                    gdm.gameData.money -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.MagnetLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                // Example: 3600 coins at level 1 leave 100 and raise MagnetLevel to 2.
                if (gdm.gameData.money > 3500)
                {
                    gdm.gameData.money -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.MagnetLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                // A failed check leaves money, level and saved data untouched.
                if (gdm.gameData.money > 9500)
                {
                    gdm.gameData.money -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.MagnetLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                // Example: 50000 coins at level 3 leave 15000 and raise the level to 4.
                if (gdm.gameData.money > 35000)
                {
                    gdm.gameData.money -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.MagnetLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            // The fifth purchase costs 95000; beyond it the button has no effect.
            case 4:
                if (gdm.gameData.money > 95000)
                {
                    gdm.gameData.money -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.MagnetLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        // Refresh shows the price for the level just reached.
        Refresh();
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level BigJumpLevel.
    /// </summary>
    private void OnBtnBigJumpClick(GameObject go)
    {
        // Same ladder for BigJumpLevel; each successful branch saves right away, so a purchase
        // persists even if the panel closes next.
        switch (gdm.gameData.BigJumpLevel)
        {
            case 0:
                // Example: 801 coins at level 0 leave 1 and raise BigJumpLevel to 1.
                if (gdm.gameData.money > 800)
                {
                    gdm.gameData.money -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.BigJumpLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                // Example: 3000 coins at level 1 fall short, so the notice appears.
                if (gdm.gameData.money > 3500)
                {
                    gdm.gameData.money -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.BigJumpLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                // Example: 20000 coins at level 2 leave 10500 and raise the level to 3.
                if (gdm.gameData.money > 9500)
                {
                    gdm.gameData.money -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.BigJumpLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                // Exactly 35000 coins fail here because of the strict comparison.
                if (gdm.gameData.money > 35000)
                {
                    gdm.gameData.money -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.BigJumpLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                // Example: 100000 coins at level 4 leave 5000 and raise the level to 5.
                if (gdm.gameData.money > 95000)
                {
                    gdm.gameData.money -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.BigJumpLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        // The BigJump label follows the new level, or keeps its text once the level reaches 5.
        Refresh();
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level DoubleScoreLevel.
    /// </summary>
    private void OnBtnDoubleScoreClick(GameObject go)
    {
        // Same ladder for DoubleScoreLevel; the level alone picks the price.
        switch (gdm.gameData.DoubleScoreLevel)
        {
            case 0:
                // Example: 2000 coins at level 0 leave 1200 and raise DoubleScoreLevel to 1.
                if (gdm.gameData.money > 800)
                {
                    gdm.gameData.money -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.DoubleScoreLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                // Example: 3501 coins at level 1 leave 1 and raise the level to 2.
                if (gdm.gameData.money > 3500)
                {
                    gdm.gameData.money -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.DoubleScoreLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                // Example: 9000 coins at level 2 fall short and show the notice.
                if (gdm.gameData.money > 9500)
                {
                    gdm.gameData.money -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.DoubleScoreLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                // Example: 36000 coins at level 3 leave 1000 and raise the level to 4.
                if (gdm.gameData.money > 35000)
                {
                    gdm.gameData.money -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.DoubleScoreLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                // After this purchase the level is 5, and the label keeps 95000.
                if (gdm.gameData.money > 95000)
                {
                    gdm.gameData.money -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.DoubleScoreLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        // Refresh also hides PanelGameMenu and PanelGameInfo on every click.
        Refresh();
    }

    /// <summary>
    /// Same price ladder and rules as the fly upgrade, applied to level HuDunLevel.
    /// </summary>
    private void OnBtnHuDunClick(GameObject go)
    {
        // Same ladder for HuDunLevel, with the same strict balance checks.
        switch (gdm.gameData.HuDunLevel)
        {
            case 0:
                // Example: 1000 coins at level 0 leave 200 and raise HuDunLevel to 1.
                if (gdm.gameData.money > 800)
                {
                    gdm.gameData.money -= 800;
                    GameInfoData.instance.getUsedCoin(800);
                    gdm.gameData.HuDunLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 1:
                // Example: 4000 coins at level 1 leave 500 and raise the level to 2.
                if (gdm.gameData.money > 3500)
                {
                    gdm.gameData.money -= 3500;
                    GameInfoData.instance.getUsedCoin(3500);
                    gdm.gameData.HuDunLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 2:
                // Example: exactly 9500 coins at level 2 fail and show the notice.
                if (gdm.gameData.money > 9500)
                {
                    gdm.gameData.money -= 9500;
                    GameInfoData.instance.getUsedCoin(9500);
                    gdm.gameData.HuDunLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;
            case 3:
                // Example: 70000 coins at level 3 leave 35000 and raise the level to 4.
                if (gdm.gameData.money > 35000)
                {
                    gdm.gameData.money -= 35000;
                    GameInfoData.instance.getUsedCoin(35000);
                    gdm.gameData.HuDunLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }

                break;
            case 4:
                // Example: 95000 coins at level 4 fail; 95001 would leave 1 coin.
                if (gdm.gameData.money > 95000)
                {
                    gdm.gameData.money -= 95000;
                    GameInfoData.instance.getUsedCoin(95000);
                    gdm.gameData.HuDunLevel += 1;
                    gdm.Save();
                }
                else
                {
                    showRMBPlan();
                }
                break;

        }
        // Brings the HuDun label in line with the level after the click.
        Refresh();
    }

    /// <summary>
    /// GameReset runs before GameStart so the new run begins from reset state; the shop is hidden
    /// last.
    /// </summary>
    private void OnBtnRestartClick( GameObject go)
    {
        GameCtrl.Instance.GameReset();
        GameCtrl.Instance.GameStart();
        WindowMgr.instance.Hide(this);
    }
    public override void OnShow()
    {
        base.OnShow();
        // Reactivates every direct child, undoing OnHide; deeper descendants keep their own active
        // flags.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        // Deactivates each direct child, hiding the buttons and labels until OnShow turns them
        // back on.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The price labels are set here, on each show and after each buy click, so a label shows the
    /// price the next click charges.
    /// </summary>
    public override void Refresh()
    { 
        // These two panels are hidden on every refresh, including the one after each buy click.
        WindowMgr.instance.Hide("PanelGameMenu");
        WindowMgr.instance.Hide("PanelGameInfo");
        // Logs the gdm reference on every call.
        Debug.Log(gdm);
        // Label text mirrors the handler prices for levels 0 to 4; at level 5 or above no case
        // matches and the label keeps its last text.
        switch (gdm.gameData.FlyLevel)
        {
            case 0:
                itemFlyBuy.text = "800"; break;
            case 1:
                itemFlyBuy.text = "3500"; break;
            case 2:
                itemFlyBuy.text = "9500"; break;
            case 3:
                itemFlyBuy.text = "35000"; break;
            case 4:
                itemFlyBuy.text = "95000"; break;
        }

        // Same mapping for CarLevel: level 2 gives the label 9500.
        switch (gdm.gameData.CarLevel)
        {
            case 0:
                itemCarBuy.text = "800"; break;
            case 1:
                itemCarBuy.text = "3500"; break;
            case 2:
                itemCarBuy.text = "9500"; break;
            case 3:
                itemCarBuy.text = "35000"; break;
            case 4:
                itemCarBuy.text = "95000"; break;
        }

        // Same mapping for MagnetLevel: level 0 gives 800.
        switch (gdm.gameData.MagnetLevel)
        {
            case 0:
                itemMagnetBuy.text = "800"; break;
            case 1:
                itemMagnetBuy.text = "3500"; break;
            case 2:
                itemMagnetBuy.text = "9500"; break;
            case 3:
                itemMagnetBuy.text = "35000"; break;
            case 4:
                itemMagnetBuy.text = "95000"; break;
        }

        // Same mapping for BigJumpLevel: level 3 gives 35000.
        switch (gdm.gameData.BigJumpLevel)
        {
            case 0:
                itemBigJumpBuy.text = "800"; break;
            case 1:
                itemBigJumpBuy.text = "3500"; break;
            case 2:
                itemBigJumpBuy.text = "9500"; break;
            case 3:
                itemBigJumpBuy.text = "35000"; break;
            case 4:
                itemBigJumpBuy.text = "95000"; break;
        }

        // Same mapping for DoubleScoreLevel: level 1 gives 3500.
        switch (gdm.gameData.DoubleScoreLevel)
        {
            case 0:
                itemDoubleScoreBuy.text = "800"; break;
            case 1:
                itemDoubleScoreBuy.text = "3500"; break;
            case 2:
                itemDoubleScoreBuy.text = "9500"; break;
            case 3:
                itemDoubleScoreBuy.text = "35000"; break;
            case 4:
                itemDoubleScoreBuy.text = "95000"; break;
        }

        // Same mapping for HuDunLevel: level 4 gives 95000.
        switch (gdm.gameData.HuDunLevel)
        {
            case 0:
                itemHuDunBuy.text = "800"; break;
            case 1:
                itemHuDunBuy.text = "3500"; break;
            case 2:
                itemHuDunBuy.text = "9500"; break;
            case 3:
                itemHuDunBuy.text = "35000"; break;
            case 4:
                itemHuDunBuy.text = "95000"; break;
        }
    }
}
