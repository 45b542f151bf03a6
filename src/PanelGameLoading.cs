using UnityEngine;

/// <summary>
/// Loading screen. It listens to GameLogic scene events and hides itself before a scene change.
/// </summary>
public class PanelGameLoading : BaseUI, IEventListener
{

	void Awake ()
	{


	}

	void Start ()
	{
		if (GameLogic.HasInstance) {
			// Attached here and detached in OnDestroy. Deactivation alone does not detach, so
			// events still reach a hidden panel.
			GameLogic.Instance.AttachListenerNow (this, CommDef.EVENT_LOGIC_CHANGE_SCENE);
			GameLogic.Instance.AttachListenerNow (this, CommDef.EVENT_LOGIC_BEFORE_CHANGE_SCENE);
		}
	}

	void OnDestroy ()
	{
		if (GameLogic.HasInstance) {
			GameLogic.Instance.DetachListener (this, CommDef.EVENT_LOGIC_CHANGE_SCENE);
			GameLogic.Instance.DetachListener (this, CommDef.EVENT_LOGIC_BEFORE_CHANGE_SCENE);
		}
	}

	public int GetListenerPriority (uint evtId)
	{
		return 0;
	}

	/// <summary>
	/// CHANGE_SCENE only refreshes (logs). BEFORE_CHANGE_SCENE hides and deactivates the panel.
	/// </summary>
	public bool HandleEvent (uint evtID, object param01, object param02)
	{
		switch (evtID) {
		case CommDef.EVENT_LOGIC_CHANGE_SCENE:
			{
				Refresh ();
				break;
			}
		case CommDef.EVENT_LOGIC_BEFORE_CHANGE_SCENE:
			{
				OnHide ();
				break;
			}
		default:
			break;
		}
		return false;
	}
	public override void OnShow (){
		base.OnShow ();

	}
	public override void OnHide ()
	{
		base.OnHide ();
		// Deactivating the object also stops this component's Update until it is reactivated.
		gameObject.SetActive (false);
		Debug.Log ("hide loading");
	}
		
	public override void Refresh ()
	{	
		base.Refresh ();
		Debug.Log ("show loading");
	}

	public override  string GetName ()
	{
		return "PanelGameInfo";
	}
}
