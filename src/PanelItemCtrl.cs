/*
 * Shows a countdown icon for one of six timed items, chosen by itemType. OnShow takes the item's
 * duration from GameInfoData, places the sprite in a slot by the current _ItemNum count and starts
 * the timer. Update then fills the sprite every frame, and when time runs out it decrements
 * _ItemNum and hides the panel through WindowMgr.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class PanelItemCtrl : BaseUI
{
    public UISprite         itemSprite;
    public int              itemType;
    private float remainTime;
    private float totalTime;
    /// <summary>
    /// Gates Update so the countdown runs only from OnShow until the time expires.
    /// </summary>
    private bool  isRunning  = false;
    
    /// <summary>
    /// Each of the six icons is shown under its own name, the one its itemType stands for.
    /// </summary>
    public override string GetName()
    {
        switch(itemType){
            case 0: return "item/PanelItemFly";
            case 1: return "item/PanelItemJiuwei";
            case 2: return "item/PanelItemMagnet";
            case 3: return "item/PanelItemBigJump";
            case 4: return "item/PanelItemDoubleScore";
            case 5: return "item/PanelItemHuDun";
        }
        return null;
    }
    /// <summary>
    /// Only logs a missing sprite; Update and OnShow still use it.
    /// </summary>
    private void Awake()
    {
        if (null == itemSprite)
        {
            Log.LogError("PanelGameDieMenuCtrl::Awake->itemMagent is null");
        }
    }
    public void Update()
    {
        if(isRunning)
        {
            remainTime -= Time.deltaTime;
            // Fill grows from 0 to 1 as time passes. Example: totalTime 10 with 4 seconds gone
            // leaves remainTime 6, giving a fill of 1 - 0.6 = 0.4.
            itemSprite.fillAmount = 1 - remainTime / totalTime;
            if(remainTime <= 0) {
                // Lowering the shared count frees the slot that the next OnShow uses to choose a
                // position.
                GameInfoData.instance._ItemNum--;
                WindowMgr.instance.Hide(this);
                // Cleared last, so this block runs once per show even if the hide call returns
                // early.
                isRunning = false;
            }
        }
    }
    public override void OnShow()
    {
        isRunning = true;
        switch(itemType){
            case 0:
            totalTime = GameInfoData.instance.HeroFlyDur;
            break;
            case 1:
            totalTime = GameInfoData.instance.HeroCarDur;
            break;
            case 2:
            totalTime = GameInfoData.instance.HeroMagnetDur;
            break;
            case 3:
            totalTime = GameInfoData.instance.HeroBigJumpDur;
            break;
            case 4:
            totalTime = GameInfoData.instance.HeroDoubleScoreDur;
            break;
            case 5:
            totalTime = GameInfoData.instance.HeroHuDunDur;
            break;
        }
        // Counts 1 to 6 map to y values 155, 65, -35, -125, -215 and -305 at x 225; any other
        // count leaves the sprite where it was.
        if (GameInfoData.instance._ItemNum == 1)
        {
            itemSprite.transform.localPosition = new Vector3(225, 155, 0);
        }
        else if (GameInfoData.instance._ItemNum == 2)
        {
            itemSprite.transform.localPosition = new Vector3(225, 65, 0);
        }
        else if (GameInfoData.instance._ItemNum == 3)
        {
            itemSprite.transform.localPosition = new Vector3(225, -35, 0);
        }
        else if (GameInfoData.instance._ItemNum == 4)
        {
            itemSprite.transform.localPosition = new Vector3(225, -125, 0);
        }
        else if (GameInfoData.instance._ItemNum == 5)
        {
            itemSprite.transform.localPosition = new Vector3(225, -215, 0);
        }
        else if (GameInfoData.instance._ItemNum == 6)
        {
            itemSprite.transform.localPosition = new Vector3(225, -305, 0);
        }
        // Set after totalTime is chosen, so each show restarts the countdown from the full
        // duration.
        remainTime = totalTime; 
    }
}
