using UnityEngine;
using System.Collections;
using System.IO;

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
		// The resource check runs only when env.ini names a resource server (resRootUrl).
		if (AppMgr.ResRootUrl != null) {
			StartCoroutine (CheckRes ());
		}
	}

	/// <summary>
	/// Fetches the rif into the user's resource folder, queues the core files whose MD5 differs
	/// from resMd5.ini (or that are missing) and downloads them one at a time; the game's load
	/// waits on ResCheckProfile.IsDownLoadOK.
	/// </summary>
	IEnumerator CheckRes ()
	{
		ResCheckProfile prf = ResCheckProfile.Instance;
		prf.m_profile_status = ResCheckProfile.ProfileStatus.update;
		WWW rif = new WWW (AppMgr.RifFileUrl);
		yield return rif;
		Directory.CreateDirectory (AppMgr.sLocalResDir);
		if (rif.error == null) {
			File.WriteAllBytes (AppMgr.sLocalResDir + "/" + AppMgr.PlatformRifFile, rif.bytes);
		}
		prf.LoadResMd5FromOutside ();
		if (prf.OuterRFileFromLocalFile ()) {
			foreach (ResCheckEntry entry in prf.m_coreRes.Values) {
				entry.CheckStatus (true, true);
			}
			prf.CalDownloadQueue ();
		}
		HttpMgr.Instance.AttachListenerNow (this, HttpMgr.EV_COMPLETE);
		HttpMgr.Instance.AttachListenerNow (this, HttpMgr.EV_REDOWNLOAD);
		HttpMgr.Instance.AttachListenerNow (this, HttpMgr.EV_NET_SIGNAL_EXCEPT);
		HttpMgr.Instance.AttachListenerNow (this, HttpMgr.EV_CONNECT_FAIL);
		NextRes ();
	}

	void NextRes ()
	{
		if (ResCheckProfile.Instance.OnDownload (ResCheckProfile.Instance) == null) {
			ResCheckProfile.Instance.m_profile_status = ResCheckProfile.ProfileStatus.good;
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
		case HttpMgr.EV_COMPLETE:
			{
				ResCheckEntry entry = ResCheckProfile.Instance.GetEntry ((param01 as HttpRoutine).m_sMsgArg);
				ResCheckProfile.Instance.SaveResMD5 (entry.res_name, entry.rightMd5);
				NextRes ();
				break;
			}
		case HttpMgr.EV_REDOWNLOAD:
		case HttpMgr.EV_NET_SIGNAL_EXCEPT:
			{
				// A 404, a timeout or a lost connection: the entry is asked for again, up to four
				// times, then skipped.
				if (!ResCheckProfile.Instance.GetEntry ((param01 as HttpRoutine).m_sMsgArg).OnReDownLoad (ResCheckProfile.Instance)) {
					NextRes ();
				}
				break;
			}
		case HttpMgr.EV_CONNECT_FAIL:
			{
				NextRes ();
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
		return "PanelLoading";
	}
}
