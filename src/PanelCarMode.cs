using UnityEngine;
public class PanelCarMode : BaseUI {
    
    private float remainTime;
    public float reliveTimer;
    private bool bStartTimer;

    public override string GetName()
    {
        return "PanelCarMode";
    }
    void Awake()
    {
        // reliveTimer must be set in the inspector; when it is 0, remainTime stays 0 and the window
        // hides on the first tick after Refresh.
        if (reliveTimer == 0)
            Log.LogError("PanelGameDieMenuCtrl::Awake->reliveTimer is 0");
        else
            remainTime = reliveTimer;
    }

	public void Update () {
        if (bStartTimer)
        {
            remainTime -= Time.deltaTime;
            if (remainTime <= 0)
            {
                WindowMgr.instance.Hide(this);
                // The timer is reloaded on expiry so the next Refresh starts a full countdown.
                remainTime = reliveTimer;
                bStartTimer = false;
            }
        }
	}
    public override void Refresh()
    {
        bStartTimer = true;       
    }

    
}
