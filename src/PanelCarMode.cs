using UnityEngine;
public class PanelCarMode : BaseUI {
    
    private float tempTime;
    public float reliveTimer;
    private bool bStartTimer;

    public override string GetName()
    {
        return "PanelCarMode";
    }
    void Awake()
    {
        // reliveTimer must be set in the inspector; when it is 0, tempTime stays 0 and the window
        // hides on the first tick after Refresh.
        if (reliveTimer == 0)
            Log.LogError("PanelGameDieMenuCtrl::Awake->reliveTimer is 0");
        else
            tempTime = reliveTimer;
    }

	public void Update () {
        if (bStartTimer)
        {
            tempTime -= Time.deltaTime;
            if (tempTime <= 0)
            {
                WindowMgr.instance.Hide(this);
                // The timer is reloaded on expiry so the next Refresh starts a full countdown.
                tempTime = reliveTimer;
                bStartTimer = false;
            }
        }
	}
    public override void Refresh()
    {
        bStartTimer = true;       
    }

    
}
