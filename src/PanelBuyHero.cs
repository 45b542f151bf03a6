/*
 * Shows the price of the selected hero and the player's coins. A purchase deducts the price,
 * passes it to getUsedCoin, marks that hero as owned, saves, starts a game and swaps PanelGameMenu
 * for PanelGameInfo. OnShow must run before a purchase click, because OnShow is what sets costCoin
 * from GameCtrl.Instance.curCharacter. The back button returns to PanelGameMenu and calls
 * CreateDefHero.
 */
using UnityEngine;

/// <summary>
/// Hero purchase screen.
/// </summary>
public class PanelBuyHero : BaseUI {
    public GameObject btnRelive;     //金币复活
    public GameObject btnBack;       //退出
    private int costCoin;
    public UILabel price;
    public UILabel mylabel;
    public override string GetName()
    {
        return "PanelBuyHero";
    }
    void Awake()
    {
        if (null == btnRelive)
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnRelive is null");
        UIEventListener.Get(btnRelive).onClick = OnBtnReliveClick;
        UIEventListener.Get(btnBack).onClick = OnBtnBackClick;
    }
    void OnBtnReliveClick(GameObject go)
    {
        // A purchase needs strictly more coins than the price. With 150000 coins and a 150000
        // price, PanelnoMoney is shown and nothing is spent.
        if (GameInfoData.instance.gameDataManager.gameData.money > costCoin)
        {
            
            GameInfoData.instance.gameDataManager.gameData.money -= costCoin;
            GameInfoData.instance.getUsedCoin(costCoin);
            GameData gd = GameInfoData.instance.gameDataManager.gameData;
            // Each |= line sets only the flag for the current character and never clears a flag
            // that is already true. For example, curCharacter 3 sets haveCharecter003 and leaves
            // the other three flags as they were.
            gd.haveCharecter002 |= GameCtrl.Instance.curCharacter == 2;
            gd.haveCharecter003 |= GameCtrl.Instance.curCharacter == 3;
            gd.haveCharecter004 |= GameCtrl.Instance.curCharacter == 4;
            gd.haveCharecter005 |= GameCtrl.Instance.curCharacter == 5;
            GameInfoData.instance.gameDataManager.Save();
            SetCoinCount(GameInfoData.instance.gameDataManager.gameData.money);
            WindowMgr.instance.Hide(this);
            GameCtrl.Instance.GameStart();
            WindowMgr.instance.Hide("PanelGameMenu");
            WindowMgr.instance.Show("PanelGameInfo");
        }
        else
        {
            WindowMgr.instance.Show("PanelnoMoney");  
        }
    }
    void SetCoinCount(int count)
    {
        mylabel.text = count.ToString();
        Debug.Log(mylabel.text);
    }
    void OnBtnBackClick(GameObject go)
    {
        WindowMgr.instance.Hide(this);
        WindowMgr.instance.Show("PanelGameMenu");
        GameCtrl.Instance.CreateDefHero();
    }
    public override void OnShow()
    {
        base.OnShow();
        SetCoinCount(GameInfoData.instance.gameDataManager.gameData.money);
        WindowMgr.instance.Hide("PanelGameMenu");
        // Characters 2 to 5 have fixed prices. For any other index costCoin keeps its previous
        // value, which is 0 until one of these branches has run.
        if (GameCtrl.Instance.curCharacter == 2)
        {
            costCoin = 150000;
        }
        else if (GameCtrl.Instance.curCharacter == 3)
        {
            costCoin = 50000;
        }
        else if (GameCtrl.Instance.curCharacter == 4)
        {
            costCoin = 250000;
        }
        else if (GameCtrl.Instance.curCharacter == 5)
        {
            costCoin = 250000;
        }
        price.text = costCoin.ToString();
    }
}
