/*
 * Shows a whole-second countdown in lableShow and decrements it once per second through
 * InvokeRepeating. When the count reaches zero it runs the optional callback and hides its own
 * window.
 */
using UnityEngine;

public class PanelCountDownCtrl : BaseUI {
    private int startCount;
    private DAction mCallBack;
    public UILabel lableShow;
    void Awake()
    {
        if (null == lableShow)
            Log.LogError("PanelCountDownCtrl::Awake->lableShow is null");
    }
    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="time">倒计时时间</param>
    /// <param name="callBack">倒计时完成，可以为null</param>
    public void StartCountDown(int time, DAction callBack)
    {
        // A time of zero or less only logs a warning; the label, callback and timer are left
        // unchanged.
        if (time <= 0)
        {
            Log.LogWarning("PanelCountDownCtrl::StartCountDown->startCount less than 0");
            return;
        }
        startCount = time;
        mCallBack = callBack;
        SetLblShowText(startCount.ToString());
        InvokeRepeating("OnCountTick", 1.0f, 1.0f);
    }
    void OnCountTick()
    {
        // Trace for time 3: the label shows 3 at the start, 2 after one second and 1 after two. On
        // the third tick the count reaches 0, so the tick is cancelled, the callback runs and then
        // the window hides.
        if ((--startCount) <= 0)
        {
            CancelInvoke("OnCountTick");
            if (null != mCallBack)
                mCallBack();
            WindowMgr.instance.Hide(this);
        }
        else
        {
            SetLblShowText(startCount.ToString());
        }
    }
    /// <summary>
    /// Clearing the callback and the tick means a countdown cancelled by hiding never runs later.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        mCallBack = null;
        CancelInvoke("OnCountTick");
    }
    private void SetLblShowText(string str)
    {
        lableShow.text = str;
    }
    public override string GetName()
    {
        return "PanelCountDown";
    }
}
