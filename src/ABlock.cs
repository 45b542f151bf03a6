/*
 * Runs one block actor whose child containers hold items, fly coins and relive points. Fill builds
 * these children from an ActorConfig: it takes each actor from the BlockCtrl pool and parents it
 * by type, then fills nested sub-configs. RestPosition destroys the old fly coins and refills them
 * from a random config chosen by level, unless bFirstReset is set. It also hides the coins while
 * the hero isn't flying. UnFill hands the fly-coin and item children back to the pool, and AddBoss
 * places a pooled QTE boss under objItemsPool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using star_def;

public class ABlock : JRActor, IEventListener {

	public int nBlockLevel;

	public bool bFirstReset = false;	// rm the default random flycoin
	// block triggle
	public uint mAreaEvent;
	/// <summary>Table id of the block (SuitGameBlock.id) this instance was taken for.</summary>
	public uint blockID;

	// component
	public Transform objComPIn = null;
	public Transform objItems = null;
	public Transform objFlyItems = null;

	public Transform objItemsPool = null;

	// 传回点
	public Transform localPos = null;

	// 路点
	private List<RouteEnterDoor> mRoutes;

	/// <summary>
	/// Awake this instance.
	/// unity自动调用，不需要脚本去主动调用
	/// </summary>
	public void Awake() {
		// 容错检测判断，打印，方便找美工，程序只是报错，不影响游戏逻辑
		if (null == objComPIn) {
			Log.LogError ("ABlock::Awake->objComPIn is null! Block name=" + this.name);
		}
		if (null == objItems) {
			Log.LogError ("ABlock::Awake->objItems is null! Block name=" + this.name);
		}
		if (null == objFlyItems) {
			Log.LogError ("ABlock::Awake->objFlyItems is null! Block name=" + this.name);
		}
		if (null == localPos) {
			Log.LogError ("ABlock::Awake->transRelive is null! Block name=" + this.name);
		}
	}

	/// <summary>
	/// Turns the random id into a config prefab name, decodes it, and spawns that config's
	/// incubators through Fill. A null config adds nothing.
	/// </summary>
	public void fillFlyCoin() {
		int itemid = 0;
		switch (nBlockLevel) {
        case 1:
            // Each level picks a random item config id from its own range. Any other level leaves
            // the id at 0.
            itemid = RandomUtil.Instance.GetRandomInt(100, 110);
			break;
		
		case 2:
            itemid = RandomUtil.Instance.GetRandomInt(200, 210);
			break;
        case 3:
            itemid = RandomUtil.Instance.GetRandomInt(300, 310);
			break;
		
		case 4:
            itemid = RandomUtil.Instance.GetRandomInt(400, 410);
			break;
		}
		ActorConfig config = ActorConfigUtil.DecodeForRuntime(ActorUtil.GetActorConfigPrefabName((short)itemid));
		if( config != null ) {
			Fill( config );
		}
	}

	/// <summary>
	/// Routes are built on the first gizmo draw only; later door changes show only after
	/// GenerateRoutes runs again.
	/// </summary>
	void OnDrawGizmos() {
		if(mRoutes == null) {
			GenerateRoutes();
		}

		for(int i=0; i<mRoutes.Count; i++) {
			if(mRoutes[i].routePointsArray != null) {
				iTween.DrawPath( mRoutes[i].routePointsArray );
			}
		}
	}

	public void ShowFlyItems()
	{
		objFlyItems.gameObject.SetActive(true);
	}

	public void HideFlyItems()
	{
		objFlyItems.gameObject.SetActive(false);
	}
	
	public void ShowItems()
	{
		objItems.gameObject.SetActive(true);
	}
	
	public void HideItems()
	{
		objItems.gameObject.SetActive(false);
	}
	
	public void GenerateRoutes() {
		mRoutes = new List<RouteEnterDoor>();
		// FindGameObjectsWithTag searches the whole scene for active objects, so every tagged
		// door's route is collected, not only this block's. Objects without a RouteEnterDoor are
		// skipped.
		GameObject[] go_list = GameObject.FindGameObjectsWithTag("routeDoor");
		for(int i=0; i<go_list.Length; i++ ) {
			RouteEnterDoor routeDoor = go_list[i].GetComponent<RouteEnterDoor>();
			if (routeDoor) {
				routeDoor.GenerateRoute();
				mRoutes.Add(routeDoor);
			}
		}
	}

	public int GetListenerPriority(uint eventType) {
		return 0;
	}

	#region JRActor members

	public override EActorType GetActorType() {
		return EActorType.aBlock;
	}

	public override void OnTrigger(ActorTrigger tr) {
	}
	#endregion

	#region IEventListener members

	public bool HandleEvent(uint eventType, System.Object obj0, System.Object obj1) {
		return false;
	}
	#endregion

	public override void RestPosition ()
	{
		base.RestPosition();

		// clean up flyCoin
		if( objFlyItems.childCount > 0 ){
			// Destroy is deferred to the end of the frame, so childCount stays fixed during the
			// loop and every old coin is visited.
			for( int i=0; i<objFlyItems.childCount; i++ ){
				
				GameObject.Destroy(objFlyItems.GetChild(i).gameObject);
			}
		}
        // With bFirstReset set, the old coins are cleared but no new random ones are added.
        if (!bFirstReset)
            fillFlyCoin();

        // Coins are filled every time but shown only while the hero is flying.
        if (!PlayerFlag.instance.hasFlag((uint)PlayerFlag.PFlag.Flying))
			HideFlyItems();
	}

    // 通过Block填充内容
    public override void Fill(ActorConfig config)
    {
		// base fill
		base.Fill(config);

		// fill block item
		if (config != null) {
			// generate item
			JRActor actor = null;
			// Each incubator spawns one actor. An incubator with no datas is skipped. With several
			// datas, one is drawn at random; with exactly one, index 0 is used without a draw.
			for (int j = 0, k = config.incubators.Count; j < k; j++) {
				ActorConfig.IncubatorConfig aic = config.incubators [j];
				if (aic != null && aic.datas.Length > 0) {
					int random = 0;
					if(aic.datas.Length >1)
					{
						random = RandomUtil.Instance._Ran.Next(0, aic.datas.Length);
					}
					// The type picks the container: fly coins go under objFlyItems so
					// Show/HideFlyItems toggles them, relive points go under localPos for
					// GetRelivePos, and everything else goes under objItems for GetItems.
					EActorType eActorType = (EActorType)aic.datas[random].typeId;
					
					if (eActorType == EActorType.flyCoin) {
						actor = BlockCtrl.instance.GetJRActor (ActorUtil.GetPrefabName (eActorType));
						actor.CachedTransform.parent = objFlyItems;
					} else if( eActorType == EActorType.relivePos) {
						actor = BlockCtrl.instance.GetJRActor (ActorUtil.GetPrefabName (eActorType));
						actor.CachedTransform.parent = localPos;
					}
					else {
						actor = BlockCtrl.instance.GetJRActor (ActorUtil.GetPrefabName (eActorType));
						actor.CachedTransform.parent = objItems;
					}
					// Position and rotation are set after parenting, so they are local to the
					// chosen container.
					actor.CachedTransform.localPosition = aic.position;
					actor.CachedTransform.localRotation = aic.rotation;
					actor.RestPosition();
					
					ActorConfig.IncubatorData data = aic.datas[random];
					
					// custom data
					if( data.HasExtraData ) {
						actor.DecodeCustomData( data.ExtraData );
					}
					
					// sub cfg
					if( data.createType != ActorConfig.DefaultCreateType ) {
						ActorConfig subConfig = ActorConfigUtil.DecodeForRuntime(ActorUtil.GetActorConfigPrefabName(data.createType));
						if( subConfig != null ) {
							actor.Fill( subConfig );
							
							Transform subTrans = actor.CachedTransform.FindChild( ActorUtil.GetActorConfigName() );
							if( subTrans != null ) {
								subTrans.localPosition = data.position;
								subTrans.localRotation = data.rotation;
							}
						}
					}
				}
			}
		}
	}

	public override void UnFill ()
	{
		base.UnFill ();

		UnFillTransJRActor(objFlyItems, 2u);
		UnFillTransJRActor(objItems, 2u);
	}

	private void UnFillTransJRActor( Transform trans, uint eaType = 2u ) {
		if( null == trans ) return;

		//return comPin
		JRActor[] actors = trans.GetComponentsInChildren<JRActor>();
		if( actors == null ) {
			UnityEngine.Debug.Log( trans );
			return;
		}

		// GetComponentsInChildren also returns nested actors, and the container itself if it holds
		// a JRActor. Each one is put back in the pool and then unfilled.
		for (int i = 0, imax = actors.Length; i < imax; i++)
		{
            if (null != actors[i])
            {
                BlockCtrl.instance.PutJRActor(actors[i]);
                actors[i].UnFill();
            }
		}
	}

	public JRActor[] GetItems() {
		return objItems.GetComponentsInChildren<JRActor>();
	}

	public RelivePos[] GetRelivePos() {
		return localPos.GetComponentsInChildren<RelivePos>();
	}

	public virtual void AddBoss (uint id) {
		ResGameBoss res = TableData.Single.GetGameBoss (id);
		if (res == null) {
			Log.LogError("ABlock::AddBoss->Get boss res fail! boss id=" + id);
			return;
		}
		// The prefab path is "Boss/" plus the table's UTF-8 prefab name. A null actor ends the
		// call without a log.
		JRActor actor = BlockCtrl.instance.GetJRActor ("Boss/" + ComUtil.GetUTF8StringFromTableData (res.szBossPrefab));
		if( null == actor ) {
			return;
		}
		EActorType type = actor.GetActorType ();
		if( type == EActorType.bossQTE ) {
            BossQteCtrl bossCtrl = actor as BossQteCtrl;
			if (null != bossCtrl)
            {
                // Only QTE bosses are placed, under objItemsPool; other boss types go back to
                // their pool.
                ComUtil.AddGameObjectToZeroPos(actor.CachedTransform, objItemsPool);
                bossCtrl.BossRes = res;
            }
			return;
		}
		BlockCtrl.instance.PutJRActor(actor);
	}
}
