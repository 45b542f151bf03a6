/*
 * Builds the endless track out of pooled block prefabs, keeping a previous, current and next
 * block. GameLoad fills the prefab, pool and level-config caches from the theme's load table.
 * GameReset places the first block and starts PrepareNextBlock, a coroutine that picks the next
 * block from the ploy tables, fills it with enemies or a boss, and joins it to a door of the
 * current track. When the hero passes that door, the blockEnterDoor event shifts the three slots
 * and starts the next build. Every actor, block or not, is fetched and returned through
 * JRActorPool instances keyed by resource path.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BlockCtrl : StateMachine, IEventListener
{
	/// <summary>block y方向一单位块的宽度</summary>
	const int m_defaultBLockYDis = 60;
	/// <summary>block长度</summary>
	const int m_defaultBLockLenght = 60;
	/// <summary>默认barrier摆放间隔，层数*本常量=总间隔</summary>
	const int m_defaultBarrierSpacing = 10;
	const float m_defaultDiffChance = 0.01f;//战斗难度生成的概率

	//配置文件就是以"LevelConfig_"开头
	const string mk_configPre = "LevelConfig_";
	
	const string m_defaultBlock = "block2";
	
	public Transform m_inactiveActorRoot;

	/// <summary>
	/// Parent of every placed block; ShowFlyItem and HideFlyItem search its children for blocks.
	/// </summary>
	public Transform m_blocksParent;
	
	//----------
	private Dictionary<string, JRActorPool> m_actorPoolDic = new Dictionary<string, JRActorPool>();
	
	//各种Actor的资源生成周期记录。
	private Dictionary<string, float> m_actorCycleDic = new Dictionary<string, float>();

	/// <summary>previous block</summary>
	private ABlock m_blockPre;
	/// <summary>current block</summary>
	private ABlock m_blockCur;
	/// <summary>next block</summary>
	private ABlock m_blockNext;

	/// <summary>蓝图生成计数器</summary>
	private int m_ployCounter;

	/// <summary>根据随机索引选出的蓝图列表。随机蓝图列表</summary>
	private List<SuitBlockPloy> m_blockPloyList;

	/// <summary>blockPloyList的生成计数器</summary>
	private int m_blockPloyCounter;

	/// <summary>房间方向偏移值</summary>
	private float m_curGameOriention;

	private uint m_curBlockFighetingChance;//当前战斗概率

	/// <summary>
	/// Prefab cache keyed by resource path, filled by _LoadPool and, on a miss, by
	/// GetJRAssetObject.
	/// </summary>
	private Dictionary<string, UnityEngine.Object> m_LoadDic = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// Decoded level configs keyed by level id, filled in GameLoad and on demand in
	/// PrepareNextBlock.
	/// </summary>
	private Dictionary<uint, ActorConfig> m_dicActorCfg = new Dictionary<uint, ActorConfig>();

	/// <summary>block的方向以角度存储[0-360)</summary>
	private float curGameOriention {
		get {
			return m_curGameOriention;
		}
		// Wraps by one turn only: setting -90 stores 270, and setting 450 stores 90.
		set {
			if (value < 0.0f) {
				m_curGameOriention = value + 360.0f;
			}
			else if (value >= 360.0f) {
				m_curGameOriention = value - 360.0f;
			}
			else {
				m_curGameOriention = value;
			}
		}
	}

	
	public ABlock blockCur { get { return m_blockCur; } }

	public ABlock blockNext { get { return m_blockNext; } }

	//---

	private static BlockCtrl s_instance = null;

	public static BlockCtrl instance { get { return s_instance; }}

	public static bool hasInstance { get { return s_instance != null; }}



	//不排除多个监听者可能，最小ID为优先级较高
	public int GetListenerPriority(uint msg){
		return 0;
	}
	

	public void Awake()
	{
		// The last BlockCtrl to wake becomes the shared instance.
		s_instance = this;

		if(null == m_inactiveActorRoot)
		{
			Log.LogError("BlockCtrl::Awake->inactiveActorRoot is null.");
		}

		if(null == m_blocksParent)
		{
			Log.LogError("BlockCtrl::Awake->blocksParent is null.");
		}
	}

	void Start(){
		if(GameLogic.HasInstance){
			// Listens only for blockEnterDoor, which BlockEnterDoor queues when the hero passes its
			// trigger.
			GameLogic.Instance.AttachListenerNow (this, GameEvent.blockEnterDoor);
		}
	}

	void OnDestroy(){
		if(GameLogic.HasInstance){
			GameLogic.Instance.DetachListenerNow(this, GameEvent.blockEnterDoor);
		}
	}
	

	public bool HandleEvent(uint ntype,object Object1,object Object2)
	{	
		switch(ntype){
		case GameEvent.blockEnterDoor:
			HeroEnterBlock(Object1 as BlockEnterDoor);
			break;
		default:
			break;
		}
		return false;
	}
	
	private void HeroEnterBlock(BlockEnterDoor enterDoor){	
		// The next block is built over several frames and shown when it is done; a door hit
		// before that, or after the build stopped, is ignored, so current never becomes null.
		if(null == m_blockNext || !m_blockNext.gameObject.activeSelf){
			return;
		}
		// The old previous block is emptied and pooled before the shift, so the chain holds at
		// most three blocks. The next slot stays null until the new build assigns it.
		PutGameABlock(m_blockPre);
		m_blockPre  = m_blockCur;
		m_blockCur  = m_blockNext;
		m_blockNext = null;
		
		Log.LogWarning("Block changed, from: " + m_blockPre.blockID + " to: " + m_blockCur.blockID);
		// The door just passed supplies the exit anchor and direction for placing the next block.
		StartCoroutine(PrepareNextBlock(enterDoor));
	}

	/// <summary>
	/// Stopping coroutines halts a half-built next block, which stays inactive. Survival checks
	/// stop in every pool.
	/// </summary>
	public void GameOver() {
		StopAllCoroutines ();
		StopAllSurv();
	}
	
	/// <summary>加载需要的各种Actor资源，运行前动作，只是资源载入等</summary>
	public void GameLoad(byte gameThemeId){
		// Only the prefab, config and cycle caches are cleared; pools in m_actorPoolDic persist
		// across loads and are reused by name.
		m_LoadDic.Clear ();
		m_dicActorCfg.Clear();
		m_actorCycleDic.Clear();

		List<star_def.ResGameLoad> gameLoadLIst = TableData.Single.GetGameLoadList(gameThemeId);
		
		if(null != gameLoadLIst){
			for(int i = 0; i < gameLoadLIst.Count; i++){
				star_def.ResGameLoad gameLoad = gameLoadLIst[i];
				
				if(null == gameLoad) continue;
				
				// bType 0 is a plain actor, 1 a block whose level configs are also decoded, and 2
				// a boss prefab under Boss/; other values are skipped.
				switch(gameLoad.bType){
				case 0:
					String name = ActorUtil.GetPrefabName((EActorType)gameLoad.iActorID);
					_LoadPool(name ,gameLoad.bPreCreateNum, gameLoad.iLiveTime);
					break;
				case 1:
					SuitGameBlock block = TableData.Single.GetGameBlock((uint)gameLoad.iActorID);
					
					if(null != block){
						_LoadPool("Block/" + block.prefabName ,gameLoad.bPreCreateNum, gameLoad.iLiveTime);
						
						//加载block关卡数量
						foreach(uint levelID in block.levelConfigArr)
						{
							// Each level id is decoded once. Configs that fail to decode are not
							// stored, so PrepareNextBlock tries them again.
							if(!m_dicActorCfg.ContainsKey(levelID))
							{
								var cfg = ActorConfigUtil.DecodeForRuntime(mk_configPre + levelID);
								if(null != cfg)
								{
									m_dicActorCfg.Add(levelID, cfg);
								}
							}
						}
					}	
					break;
				case 2:
					star_def.ResGameBoss boss = TableData.Single.GetGameBoss((uint)gameLoad.iActorID);
					
					if(null != boss){
						string bossPrefabName = ComUtil.GetUTF8StringFromTableData(boss.szBossPrefab);
						
						// A boss with an empty prefab name gets no pool.
						if(bossPrefabName.Length > 0)
						{
							bossPrefabName = "Boss/" + bossPrefabName;
							_LoadPool(bossPrefabName ,gameLoad.bPreCreateNum, gameLoad.iLiveTime);
						}
					}	
					break;
				default:
					break;
				}
			}
		}
		else{
			Log.LogError ("BlockCtrl::GameLoad->Get game load list fail! theme id=" + gameThemeId);
		}
	}
	
	//预加载到 游戏池
	private void _LoadPool(string assetName, uint preLoad, float cycleTime){
		// Null or empty names are ignored. The prefab is loaded once, but the cycle time is
		// overwritten on each call, so when a path is listed twice the later row's live time wins.
		if(null != assetName && assetName.Length > 0){
			if(!m_LoadDic.ContainsKey(assetName)){
				m_LoadDic.Add(assetName, Resources.Load(assetName));
			}
			//保存cycleTime，以做生成。
			m_actorCycleDic[assetName] = cycleTime;
			
			JRActorPool pool = GetJRActorPool(assetName);
			
			// A pool created here uses the default isReduce, unlike the pools GetJRActor creates
			// on demand.
			if(null == pool){
				pool = CreateJRActorPool(assetName);
				
				if(null != m_actorPoolDic){
					m_actorPoolDic.Add(assetName, pool);
				}
			}
			
			if(preLoad > 0 && null != pool){
				pool.CreateImmediate(preLoad);
			}
		}
	}
	
	public void GameReset()
	{
		// Resets orientation, ploy counters, the blueprint list and fight chance, and pools all
		// three blocks. It then builds the first block from the default prefab with a fixed block
		// id and starts building its successor.
		curGameOriention = 0;
		
		//重置计数器
		m_ployCounter = 0;
		m_blockPloyCounter = 0;
		
		//重置蓝图
		m_blockPloyList = null;

		m_curBlockFighetingChance = 0;//重置战斗概率
		
		PutGameABlock(m_blockPre);
		PutGameABlock(m_blockCur);
		PutGameABlock(m_blockNext);

		m_blockPre = null;
		m_blockCur = null;
		m_blockNext = null;
		
		//创建游戏第一个block
		m_blockCur = GetGameABlock(12101033, "Block/" + m_defaultBlock);
		if( null != m_blockCur ){
			ComUtil.AddGameObjectToZeroPos(m_blockCur.CachedTransform, m_blocksParent);
		}
		
		// The successor is joined to the first door found in the first block; without one, no
		// further blocks are built.
		BlockEnterDoor[] firstDoor = m_blockCur.GetComponentsInChildren<BlockEnterDoor>();
		
		if(null == firstDoor || firstDoor.Length == 0){
			Log.LogError("BlockCtrl::Reset->find first enter door fail!!");
			return;
		}
		
		//布置地图内容
		StartCoroutine(PrepareNextBlock(firstDoor[0]));
	}

    /// <summary>
    /// Survival checks are started here and in GameRelive, and stopped by GameDie and GameOver.
    /// </summary>
    public void GameStart() {
        StartAllSurv();
    }

    public void GamePause(bool pause) {
    }
	
	public void GameDie(EReduceHPReason reason){
		StopAllSurv ();
	}

    /// <summary>
    /// Before checks resume, items of the current and next blocks whose DistancePow to the hero is
    /// under 2000 are pooled, clearing the area around the revive point.
    /// </summary>
    public void GameRelive(Vector3 hero) {
		CleanJRActorByDistance(blockCur, hero, 2000);
		CleanJRActorByDistance(blockNext, hero, 2000);
        StartAllSurv();
    }	
	
	/// <summary>
	/// Public twin of CleanJRActorByDistance, with the same distance test.
	/// </summary>
	public void CleanJRActorByDistanceFly(ABlock curblock, Vector3 hero, float dis)//清理距离内的障碍
	{		
		if( null != curblock)
		{
			JRActor[] actors = curblock.GetItems();
			
			if( null != actors)
			{	
				for(int i = 0, imax = actors.Length; i < imax; i++)
				{	
					if(MathUtilLite.DistancePow(actors[i].CachedTransform.position, hero) < dis)
					{	
						PutJRActor(actors[i]);
					}
				}
			}
		}
	}

	private void CleanJRActorByDistance(ABlock curblock, Vector3 hero, float dis)//清理距离内的障碍
	{		
		if( null != curblock){
			JRActor[] actors = curblock.GetItems();
			
			if( null != actors){	
				for(int i = 0, imax = actors.Length; i < imax; i++){	
					if(MathUtilLite.DistancePow(actors[i].CachedTransform.position, hero) < dis){	
						PutJRActor(actors[i]);
					}
				}
			}

		}
	}

	
	/// <summary>启动危险检测</summary>
	private void StartAllSurv(){	
		foreach(JRActorPool pool in m_actorPoolDic.Values)
		{	
			if(null != pool)
			{
				pool.StartCheckSurvival();
			}			
		}
	}
	
	/// <summary>停止危险检测</summary>
	private void StopAllSurv()
	{	
		foreach(JRActorPool pool in m_actorPoolDic.Values)
		{	
			if(null != pool)
			{
				pool.StopCheckSurvival();
			}		
		}
	}
	
	/// <summary>
	/// 下一个block的准备工作：布置路线，划出路线工作，危险计划，触发计划，延时加载。
	/// </summary>
	IEnumerator PrepareNextBlock(BlockEnterDoor enterDoor){
		// Exits taken before the block is fetched leave m_blockNext null, so HeroEnterBlock
		// ignores doors until GameReset starts a new build.
		if(null == enterDoor || null == enterDoor.m_objComPOut){
			Log.LogError("BlockCtrl::PrepareNextBlock->enterDoor is null or objComPOut is null");
			yield break;
		}
		
		if(null == m_blockCur){
			Log.LogError("BlockCtrl::PrepareNextBlock->current block is null, please create current block first");
			yield break;
		}
		
		SuitBlockPloy ploy = null;
		int groupIndex = 0;
		
		//第一次都进入，所以判断	
		if(null == m_blockPloyList || m_blockPloyCounter >= m_blockPloyList.Count){
			// The blueprint list is refilled when absent or used up. The game ploy at
			// m_ployCounter is taken, wrapping to 0 past the ploy count, and the counter moves on;
			// with three ploys, lists come from ploys 0, 1, 2, 0 and so on.
			if(m_ployCounter >= GameInfoData.instance.GetGamePloyCount()){
				m_ployCounter = 0;
			}
			
			//根据步数拿到主题蓝图
			SuitGamePloy gamePloy = GameInfoData.instance.GetSuitGamePloy(m_ployCounter);
			
			if(null == gamePloy){
				Log.LogError("BlockCtrl::PrepareNextBlock->get game ploy fail. iPloyID=" + GameInfoData.instance.Region + " step=" + m_ployCounter);
				yield break;
			}
			
			if(gamePloy.lstBlockGroup.Count == 0){
				Log.LogError("BlockCtrl::PrepareNextBlock->gamePloy.lstBlockGroup.Count is zero. theme id=" + GameInfoData.instance.Region + " step=" + m_ployCounter);
				yield break;
			}
			
			// With a single group the index stays 0; otherwise it is drawn from the group weights.
			if(gamePloy.lstBlockGroup.Count > 1){
				uint totalRight = (uint)gamePloy.lstWeight.Count;
				groupIndex = (int)RandomUtil.Instance.GetRightsRandom(gamePloy.lstWeight, totalRight);
			}
			
			m_blockPloyList = TableData.Single.GetBlockPloyList(gamePloy.lstBlockGroup[groupIndex]);
			
			if(null == m_blockPloyList){
				Log.LogError("BlockCtrl::PrepareNextBlock->get lstBlockPloy fail. block group tag=" + gamePloy.lstBlockGroup[groupIndex]);
				yield break;
			}
			
			//重置列表计数器
			m_blockPloyCounter = 0;
			//蓝图计数器自增加，于使用蓝图列表是否完毕无关，其用于提取蓝图列表
			m_ployCounter++;
		}
		

		// One blueprint is consumed per built block; once m_blockPloyCounter reaches the list
		// count, the next call refills the list.
		ploy = m_blockPloyList[m_blockPloyCounter];
		
		m_blockPloyCounter++;
		
		if(null == ploy){
			Log.LogError("BlockCtrl::PrepareNextBlock->get blockPloy fail.");
			yield break;
		}
		
		groupIndex = 0;
		
		if(ploy.listBlockID.Count > 1){
			uint totalRight = (uint)ploy.listBlockWeight.Count;
			groupIndex = (int)RandomUtil.Instance.GetRightsRandom(ploy.listBlockWeight, totalRight);
		}
		
		if(groupIndex >= ploy.listBlockID.Count){
			Log.LogError("BlockCtrl::PrepareNextBlock->index >= block list count! group id=" + ploy.tag);
			groupIndex = 0;
		}
		
		SuitGameBlock block = TableData.Single.GetGameBlock(ploy.listBlockID[groupIndex]);
		
		if(null == block){
			Log.LogError("BlockCtrl::PrepareNextBlock->get block fail. blockid=" + ploy.listBlockID[groupIndex]);
			yield break;
		}
		
		// The yields spread the build over frames: fetching the block, filling it, placing it and
		// generating routes happen in separate frames.
		yield return null;
		
		m_blockNext = GetGameABlock(block.id, "Block/" + block.prefabName);
		
		if(null == m_blockNext){
			Log.LogError("BlockCtrl::PrepareNextBlock->Get block error! Block name=" + block.prefabName);
			yield break;
		}

		//出生是否为活动状态
		m_blockNext.gameObject.SetActive(false);
		
		// The block was just deactivated, so HeroEnterBlock and ShowFlyItem ignore it until the
		// last step reactivates it.
		Transform block2Tran = m_blockNext.CachedTransform;
					
		block2Tran.parent = m_blocksParent;

		yield return 0;

		//---添加难度怪	
		if(ploy.bossAppear && block.listBoss.Count > 0)
		{
			// A blueprint flagged for a boss places a random boss from the block's list instead of
			// a level config. A block with neither a boss nor level configs gets no content.
			m_blockNext.AddBoss(RandomUtil.Instance.GetListItemRandom(block.listBoss));
		}
		else if(block.levelConfigArr.Count > 0)
		{	
			int levelIndex = 0;
			// The difficulty weight total grows with the fight chance. At 0 it is 1 and level 0 is
			// used; at 250 it is 1 + (uint)2.5 = 3, so the weighted draw runs.
			uint diffChance = 1 + (uint)(m_defaultDiffChance*m_curBlockFighetingChance);
			if(diffChance > 1){	
				levelIndex = (int)RandomUtil.Instance.GetRightsRandom(block.levelConfigWeightArr, diffChance);
			}
			
			if(levelIndex >= block.levelConfigArr.Count){
				Log.LogError("BlockCtrl::PrepareNextBlock->get diff error! block id=" + block.id);
				levelIndex = 0;
			}			
			
			ActorConfig config = null;
			
			// A config missing from the cache is decoded here and stored even when null, so a
			// failed decode is not retried until the next GameLoad.
			if(!m_dicActorCfg.TryGetValue(block.levelConfigArr[levelIndex], out config))
			{
				config = ActorConfigUtil.DecodeForRuntime(mk_configPre + block.levelConfigArr[levelIndex]);
				m_dicActorCfg.Add(block.levelConfigArr[levelIndex], config);
				yield return null;
			}

			if(null == config)
			{
				Log.LogError("BlockCtrl::PrepareNextBlock->actor config is null.config name=LevelConfig_" + block.levelConfigArr[levelIndex]);
			}

			// While flying the block is only repositioned and left without enemies.
			if(PlayerFlag.instance.hasFlag((uint)PlayerFlag.PFlag.Flying)){
				m_blockNext.RestPosition();
			}
			else{
				m_blockNext.Fill(config);
			}
		}

		yield return 0;

		//根据进入门方向，调整当前block朝向		
		curGameOriention += (int)enterDoor.direction;
					
		// Rotation is rebuilt from the running orientation rather than added to the block's
		// current one. The block is then shifted so its objComPIn sits on the door's m_objComPOut;
		// for example, an exit at (0, 0, 300) and an entry at (0, 0, 40) move it by (0, 0, 260).
		block2Tran.localRotation = Quaternion.identity;
		block2Tran.Rotate(Vector3.up, curGameOriention);
		//将block的“原点”对齐block1的出门。
		block2Tran.position += enterDoor.m_objComPOut.position - m_blockNext.objComPIn.position;
		
		// Routes are generated only after the final placement. Activating the block is what lets
		// HeroEnterBlock accept the next door.
		yield return 0;

		//---生成路线
		m_blockNext.GenerateRoutes();

		//允许动画动作。
		m_blockNext.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Fills the next block with the config cached under level id 1, or with null if that id was
	/// never loaded.
	/// </summary>
	public void fillnextBlock(){
		ActorConfig cfg = null;
		m_dicActorCfg.TryGetValue(1, out cfg);
		m_blockNext.Fill (cfg);
	}
	
	/// <summary>显示所有用子弹飞行代码生成的物体,用于PAUSE显示专用函数</summary>
	public void ShowFlyItem(){
		
		// GetComponentsInChildren skips inactive objects by default, so a next block still under
		// construction is left alone.
		ABlock[] childeren = m_blocksParent.gameObject.GetComponentsInChildren<ABlock>();
		
		foreach(ABlock b in childeren)
		{
			b.ShowFlyItems();
		}
	}
	/// <summary>隐藏所有用子弹飞行代码生成的物体,用于PAUSE显示专用函数</summary>
	public void HideFlyItem(){
		
		ABlock[] childeren = m_blocksParent.gameObject.GetComponentsInChildren<ABlock>();
		
		foreach(ABlock b in childeren){
			b.HideFlyItems();
		}
	}
	
	/// <summary>
	/// 获取一段游戏用Block-PreFAb，并记录其blockID。
	/// </summary>
	private ABlock GetGameABlock(uint blockID, string prefabResPath){	
		// The pool's object is cast to ABlock, so the prefab must carry an ABlock component.
		ABlock ablock = GetJRActor(prefabResPath) as ABlock;
		ablock.blockID = blockID;
		
		return ablock;
	}	

	/// <summary>
	/// Blocks are emptied with UnFill before pooling. A block with no pool under its name is
	/// destroyed instead.
	/// </summary>
	private void PutGameABlock(ABlock block){
		if(null == block){
			return;
		}
		//-----
		block.UnFill();
		
		if(!PutJRActor(block)){
			Destroy(block.gameObject);
		}
	}



	/// <summary>获得JRActorPool的占有对象,pool不存在时新建</summary>
	public JRActor GetJRActor(string assetname){

		if(null == m_actorPoolDic || null == assetname){
			return null;
		}
		
		JRActorPool pool = null;
		
		if(!m_actorPoolDic.TryGetValue(assetname, out pool)){
			// 谨防从ActorPool里返回ABlock对象，因为pool是申请第一个对象时创建的，如果此时没有=ABlock，则生成错误的返回
			pool = CreateJRActorPool(assetname, true);
			m_actorPoolDic.Add(assetname, pool);

		}
		
		return null == pool ? null : pool.GetObject();
	}
	
	/// <summary>放置对象到JRActorPool,自动查找name对应对象池,如果pool不存在,则返回false</summary>
	public bool PutJRActor(JRActor actor){
		if(null == actor){
			return false;
		}
		
		// The pool is found by the GameObject name, which _ActorGenerator sets to the asset path,
		// so renaming an instance stops it from returning to its pool.
		JRActorPool pool = GetJRActorPool(actor.name);
		
		if(null == pool){
			return false;
		}
		pool.PutObject(actor);
		return true;
	}
	
	/// <summary>获得JRActorPool，如果不存在返回null</summary>
	private JRActorPool GetJRActorPool(string name){
		
		if(null == m_actorPoolDic){
			return null;
		}
		
		JRActorPool pool =null;
		m_actorPoolDic.TryGetValue(name,out pool);
		return pool;
	}
	
	/// <summary>新建一个JRActorPool，JRActorPool name 必须是 对象的 prefab的名称,需要确定name不会重复</summary>
	private JRActorPool CreateJRActorPool(string name, bool isReduce=false){
		// Every pool shares _ActorGenerator as its factory and m_inactiveActorRoot as its root.
		return new JRActorPool(m_inactiveActorRoot, _ActorGenerator, name, null, isReduce);
	}
	
	/// <summary>根据资源名生成一个Actor实例</summary>
	private JRActor _ActorGenerator(string assetName) {	
		//此处不仅仅会调用block的生成函数，还会调用barrier的生成函数。因为可能到时候实现了生成池的功能，各种物体的生成池需要区分
		UnityEngine.Object prefab = GetJRAssetObject(assetName);
		
		// Returns null when the prefab is missing, is not a GameObject, or has no JRActor on its
		// root.
		if(null == prefab){
			Log.LogError("BlockCtrl::_ActorGenerator->load asset fail! name=" + assetName);
			return null;
		}

		GameObject gameObject = Instantiate(prefab) as GameObject;
		
		if(null == gameObject)
		{
			return null;
		}
		
		gameObject.name = assetName;
		JRActor actor = gameObject.GetComponent<JRActor>();

		if(null == actor){
			return null;
		}
		
		
		float cycleTime = 0;
		
		// destroyTime comes from the live time recorded by _LoadPool; assets never loaded there
		// keep the prefab's value.
		if(m_actorCycleDic.TryGetValue(assetName, out cycleTime)){
			actor.destroyTime = cycleTime;
		}

		
		return actor;
	}
	/// <summary>获取一个instance 资源,资源池负责生成和清理。</summary>
	private UnityEngine.Object GetJRAssetObject(string name){
		UnityEngine.Object obj = null;

		if(null != m_LoadDic){
			// Misses are loaded and cached even when Resources.Load returns null.
			if(!m_LoadDic.TryGetValue (name, out obj)) {
				obj = Resources.Load(name);
				m_LoadDic.Add (name, obj);
			}
		}
		else{
			obj = Resources.Load(name);
		}
		
		return obj;
	}
}
