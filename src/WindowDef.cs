/*
 * Names UI panels by string and groups the item panels under an item/ prefix. GetZPosition maps a
 * panel name to a z value. Names missing from its switch, including every item panel and the
 * loading, shop, settlement, no-money and buy-hero panels, get 0, the same value as the game info
 * panel.
 */
using UnityEngine;

public class WindowDef
{
    /// <summary>
    /// These constants double as the case labels in GetZPosition, so changing a value changes both
    /// the panel name and which depth it gets.
    /// </summary>
    public const string _PanelGameInfo = "PanelGameInfo";
    public const string _PanelGameMenu = "PanelGameMenu";
    public const string _PanelItemMenu = "PanelItemMenu";
    public const string _PanelGameDieMenu = "PanelGameDieMenu";
    public const string _PanelCountDown = "PanelCountDown";
    public const string _PanelCarMode = "PanelCarMode";		//空调车界面
    public const string _PanelLoading = "PanelLoading";
    public const string _PanelshangdianMenu = "PanelshangdianMenu";  //新手准备界面
    public const string _PanelJieSuanMenu = "PanelJieSuanMenu";  //公寓楼结算界面
    public const string _PanelnoMoney = "PanelnoMoney";  //没钱界面
    public const string _PanelBuyHero = "PanelBuyHero";  //开启角色界面
    #region 道具

    public const string _PanelItemFly = "item/PanelItemFly";		//飞行道具
    public const string _PanelItemJiuwei = "item/PanelItemJiuwei";		//喷气道具
    public const string _PanelItemMagnet = "item/PanelItemMagnet";		//吸铁石道具
    public const string _PanelItemBigJump = "item/PanelItemBigJump";		//起跳道具
    public const string _PanelItemDoubleScore = "item/PanelItemDoubleScore";		//双倍积分道具
    public const string _PanelItemHuDun = "item/PanelItemHuDun";		//护盾道具

    #endregion
    #region QTE

    public const string _PanelQteClick = "PanelQteClick";		//QTE点击UI
    public const string _PanelQtePress = "PanelQtePress";		//QTE方向按键UI
    public const string _PanelQteMultiClick = "PanelQteMultiClick";		//QTE连续点击UI
    public const string _PanelQteSlide = "PanelQteSlide";			//QTE滑动UI
    public const string _PanelQteMultiSlide = "PanelQteMultiSlide"; //QTE多重滑动UI
    public const string _PanelQteComplex = "PanelQteComplex"; //QTE复合UI
    public const string _PanelQteResult = "PanelQteResult"; //QTE结果UI



    #endregion
    /// <summary>
    /// Matching is exact and case-sensitive. "PanelQteSlide" gives 800 and "PanelCountDown" gives
    /// 900, while "panelqteslide" or null falls through to 0. All QTE panels share 800, and the
    /// game and die menus share 100.
    /// </summary>
    public static int GetZPosition(string windowName)
    {
        switch (windowName)
        {
            case _PanelGameInfo:
                return 0;
            case _PanelGameMenu:
                return 100;
            case _PanelGameDieMenu:		//游戏结算界面Z坐标
                return 100;
            case _PanelQteClick:		//QTE点击UI
                return 800;
            case _PanelQtePress:		//QTE方向按键UI
                return 800;
            case _PanelQteMultiClick:		//QTE连续点击UI
                return 800;
            case _PanelQteSlide:			//QTE滑动UI
                return 800;
            case _PanelQteMultiSlide: //QTE多重滑动UI
                return 800;
            case _PanelQteComplex: //QTE复合UI
                return 800;
            case _PanelQteResult://QTE结果
                return 800;
            case _PanelCountDown://倒计时
                return 900;
        }
        return 0;
    }
}
