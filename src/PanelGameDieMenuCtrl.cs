/*
 * Death menu that offers a paid revive or an exit to PanelJieSuanMenu. Each time it is shown it
 * prices the revive from reliveCount and starts a nine-second PanelCountDown whose completion
 * calls showJieSuan. An unanswered menu therefore ends on the same screen as the back button. A
 * paid revive raises the next price, and only the back button resets it.
 */
using UnityEngine;

public class PanelGameDieMenuCtrl : BaseUI {
    public GameObject btnRelive;     //金币复活
    public GameObject btnBack;       //退出
    private int costCoin;
    public UILabel price;
    public UILabel mylabel;
    /// <summary>
    /// reliveCount persists between shows of this window, so the price rises with each paid revive:
    /// 500, then 1000, then 1500. showJieSuan does not reset it.
    /// </summary>
    private int reliveCount = 1;//复活次数
    public override string GetName()
    {
        return "PanelGameDieMenu";
    }
    void Awake()
    {
        if (null == btnRelive)
            Log.LogError("PanelGameDieMenuCtrl::Awake->btnRelive is null");
        UIEventListener.Get(btnRelive).onClick = OnBtnReliveClick;
        UIEventListener.Get(btnBack).onClick = OnBtnBackClick;
    }

	public void Update () {
        
	}
    void SetCoinCount(int count)
    {
        mylabel.text = count.ToString();
        Debug.Log(mylabel.text);
    }
    public override void Refresh()
    {
        base.Refresh();
        SetCoinCount(GameInfoData.instance.gameDataManager.gameData.money);
        
    }
    /// <summary>
    /// 金币复活
    /// </summary>
    /// <param name="go"></param>
    void OnBtnReliveClick(GameObject go)
    {
        // A revive needs strictly more coins than costCoin. Otherwise PanelnoMoney is shown, and
        // this menu and its countdown stay up.
        if (GameInfoData.instance.gameDataManager.gameData.money > costCoin)
        {
            GameInfoData.instance.gameDataManager.gameData.money -= costCoin;
            GameInfoData.instance.getUsedCoin(costCoin);
            GameInfoData.instance.gameDataManager.Save();
            reliveCount++;
            // The countdown window is hidden before GameRelive. PanelCountDownCtrl.OnHide clears
            // both its showJieSuan callback and its tick.
            WindowMgr.instance.Hide("PanelCountDown");
            
            //如果可以复活，那么就复活
            //回复生命，重新开始游戏
            GameCtrl.Instance.GameRelive();
            WindowMgr.instance.Hide(this);
        }
        else
        {
            WindowMgr.instance.Show("PanelnoMoney");  
        }
    }
    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="go"></param>
    void OnBtnBackClick(GameObject go)
    {
        reliveCount = 1;
        WindowMgr.instance.Hide("PanelCountDown");
        WindowMgr.instance.Hide(this);
        WindowMgr.instance.Hide("PanelGameInfo");   
        WindowMgr.instance.Show("PanelJieSuanMenu");   
       
    }
    void showJieSuan()
    {
        WindowMgr.instance.Hide(this);
        WindowMgr.instance.Hide("PanelGameInfo");
        WindowMgr.instance.Show("PanelJieSuanMenu");   
    }
    public override void OnShow()
    {
        base.OnShow();
        SetCoinCount(GameInfoData.instance.gameDataManager.gameData.money);
        costCoin = 500 * reliveCount;
        price.text = costCoin.ToString();

        // Show's result is cast to PanelCountDownCtrl. When that result is null or another type,
        // no countdown starts and the menu stays until a button is pressed.
        PanelCountDownCtrl countDowm = WindowMgr.instance.Show("PanelCountDown") as PanelCountDownCtrl;
        if (null != countDowm)
        {
            countDowm.StartCountDown(9, showJieSuan);
        }
    }
}
