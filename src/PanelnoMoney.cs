using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A notice that hides itself 1.5 seconds after each show.
/// </summary>
public class PanelnoMoney : BaseUI
{
    private bool isCounting;
    private float remainTime = 1.5f;
    
    private void Awake()
    {
    }

    public void Update()
    {
        if (isCounting)
        {
            remainTime -= UnityEngine.Time.deltaTime;
            if (remainTime <= 0)
            {
                isCounting = false;
                WindowMgr.instance.Hide(this);
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // The timer restarts on every show, so a second purchase failure gives the full 1.5
        // seconds again.
        remainTime = 1.5f;
        isCounting = true;
        
    }
    /// <summary>
    /// The name the shop, the revive and the hero purchase show this notice under.
    /// </summary>
    public override string GetName()
    {
        return "PanelnoMoney";
    }
}
