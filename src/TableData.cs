/*
 * Loads the game's binary config tables and a text actor-type map from Resources on Awake, and
 * serves lookups over them. Awake publishes the instance through Single and calls LoadData, which
 * reads each table through LoadTable, rebuilds most of them into dictionaries keyed by id, tag or
 * theme, and folds each success into one flag that is sent with a queued event. A table that fails
 * to load leaves its field null, and its getters then return null or a fallback instead of
 * throwing. Start and OnDestroy attach and detach this dispatcher on LogicCore when it exists.
 */
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using UnityEngine;

using star_def;

public class TableData : EventDispatcher
{

    //错误码表
    private RecordTable<ResErrorCodeInfo> ResErrorCodeInfoTable;
    //英雄表
    private RecordTable<ResHeroData> ResHeroDataTable;

    //主游戏场景变量
    private Dictionary<short, int> GlobalInfoDic;
    //ployid->SuitGamePloy(对应一个关卡随机地图)
    private Dictionary<short, List<SuitGamePloy>> GamePloyDic;
    //主blockid->SuitBlockPloy(对应一个区块随机)
    private Dictionary<short, List<SuitBlockPloy>> BlockPloyDic;
    /// <summary>
    /// Keyed by block id; InitGameBlock keeps the first record for an id and logs later duplicates.
    /// </summary>
    private Dictionary<uint, SuitGameBlock> GameBlockDic;
    // boss表
    private RecordTable<ResGameBoss> ResGameBossTable;

    //quick time event 模块变量
    private Dictionary<uint, SuitGameBossQte> GameBossQteDic;		//boss qte序列表
    private Dictionary<uint, SuitGameQteRes> GameQteResDic;			//qte类型(吼叫，喷吐)表
    private Dictionary<uint, SuitGameQteFunction> GameQteFunctionDic;//qte方法表

    //主角动画配置
    private Dictionary<byte, List<ResGameLoad>> GameLoadDic;
    //角色类型对应的预制体
    private Dictionary<byte, string> ActorType2Prefab = new Dictionary<byte, string>();


    /// <summary>
    /// Null until an instance's Awake has run, and it then points at whichever instance woke last;
    /// IsValid reports whether it is set.
    /// </summary>
    public static TableData Single
    {
        get { return _single; }
    }

    private static TableData _single = null;
    /// <summary>
    /// Single is assigned before LoadData, so the instance can be reached even when some tables
    /// fail to load.
    /// </summary>
    public void Awake()
    {
        _single = this;
        SetDispatcherPriority(999);
        //加载数据
        LoadData();
    }

    public static bool IsValid
    {
        get { return Single != null; }
    }

    private void Start()
    {
        // Skipped when LogicCore does not exist; OnDestroy makes the same check before detaching.
        if (LogicCore.IsExist)
            LogicCore.Instance.AttachDispatcherNow(this);
    }

    private void OnDestroy()
    {
        if (LogicCore.IsExist)
            LogicCore.Instance.DetachDispatcherNow(this);
    }

    public void LoadData()
    {
        // Resources.Load paths are relative to a Resources folder and leave out the file
        // extension, so each name below refers to an asset under a Resources/Bin folder.
        string filePre = "Bin/";
        bool result = true;

        //加载所有表
        ResErrorCodeInfoTable = LoadTable<ResErrorCodeInfo>(filePre + "star_sys_errorcode_info");
        // On bools, &= does not short-circuit, so every later table is still loaded after one
        // fails; the flag ends up false if any single step failed.
        result &= (null != ResErrorCodeInfoTable);

        //加载主游戏场景所用表
        result &= InitGamePloy(LoadTable<ResGamePloy>(filePre + "star_game_ploy"));
        result &= InitGameBlock(LoadTable<ResGameBlock>(filePre + "star_game_block"));
        result &= InitBlockPloy(LoadTable<ResBlockPloy>(filePre + "star_game_block_ploy"));
        result &= InitGameLoad(LoadTable<ResGameLoad>(filePre + "star_game_load"));
        //加载qte模块所用表
        result &= IniGameBossQte(LoadTable<ResGameBossQte>(filePre + "star_game_boss_qte_battle"));
        result &= IniGameQteRes(LoadTable<ResGameQteRes>(filePre + "star_game_qte_res"));
        result &= IniGameQteFunction(LoadTable<ResGameQteFunction>(filePre + "star_game_qte_function"));
        result &= InitGlobalInfo(LoadTable<ResGlobalInfo>(filePre + "star_sys_global"));

        // 加载boss表
        ResGameBossTable = LoadTable<ResGameBoss>(filePre + "star_game_boss");
        result &= (null != ResGameBossTable);

        // 加载英雄表
        ResHeroDataTable = LoadTable<ResHeroData>(filePre + "star_game_hero_data");
        result &= (null != ResHeroDataTable);


		// The actor map is read last and adds to the same flag. It is plain text, not a binary
		// table.
		result &= LoadActorType("ActorConfigs/actor_type");
		
        // The combined flag is the event's first parameter, and it is true only when every table
        // and the actor map loaded.
        QueueEvent(2300u, result, null);//发送加载结果事件
    }
    /// <summary>
    /// When the asset is missing, this logs an error and returns null. Otherwise the table is named
    /// by its path and filled by LoadTdrBin from the asset.
    /// </summary>
    private RecordTable<T> LoadTable<T>(string path) where T : tsf4g_csharp_interface, new()
    {
        TextAsset text = Resources.Load<TextAsset>(path);
        if (text != null)
        {
            RecordTable<T> table = new RecordTable<T>(path);
            table.LoadTdrBin(text);
            Log.LogPrint("TableData.LoadTable: load table over. table name=" + path);
            return table;
        }
        Log.LogError("TableData.LoadTable: load table error. table name=" + path);

        return null;
    }

    public RecordTable<ResErrorCodeInfo> GetErrorCodeInfoTable
    {
        get
        {
            return ResErrorCodeInfoTable;
        }
    }
    public string GetErrorCode(int iErrorCode)
    {
        // When no record matches, or the table is null, the caller gets for example
        // "ErrorCode:1001" for code 1001.
        string Errorvalue = "ErrorCode:" + iErrorCode.ToString();
        // An error table that failed to load gives the fallback too.
        for (int i = 0; ResErrorCodeInfoTable != null && i < ResErrorCodeInfoTable.RecordNum; i++)
        {
            // The first record with the code wins, and its string field replaces the fallback.
            if (ResErrorCodeInfoTable.GetRecord(i).m_dwErrorCode == iErrorCode)
            {
                Errorvalue = ComUtil.GetUTF8StringFromTableData(ResErrorCodeInfoTable.GetRecord(i).m_szErrorString);
                break;
            }
        }
        return Errorvalue;
    }

    /// <summary>
    /// 根据id获取英雄数据。
    /// </summary>
    public ResHeroData GetHeroData(uint id)
    {
        if (ResHeroDataTable == null)
        {
            return null;
        }
        ResHeroData hero = null;
        // Scans every record in a straight line on each call; with duplicate ids, the earliest
        // record is returned.
        for (int i = 0, max = ResHeroDataTable.RecordNum; i < max; ++i)
        {
            hero = ResHeroDataTable.GetRecord(i);
            if (hero != null && hero.dwID == id)
            {
                return hero;
            }
        }
        return null;
    }
    public RecordTable<ResHeroData> GetHeroDataTable
    {
        get
        {
            return ResHeroDataTable;
        }
    }

    private bool InitGlobalInfo(RecordTable<ResGlobalInfo> pkData)
    {
        if (pkData == null)
        {
            return false;
        }

        GlobalInfoDic = new Dictionary<short, int>();
        for (int i = 0; i < pkData.RecordNum; i++)
        {
            ResGlobalInfo pkInfo = pkData.GetRecord(i);
            if (pkInfo == null)
            {
                continue;
            }
            // A duplicate id keeps the first value and logs an error, instead of letting Add
            // throw.
            if (GlobalInfoDic.ContainsKey(pkInfo.nId))
            {
                Log.LogError("TableData::InitGlobalInfo->same id. id=" + pkInfo.nId);
                continue;
            }
            else
            {
                GlobalInfoDic.Add(pkInfo.nId, pkInfo.iValue);
            }
        }
        return true;
    }

    /// <summary>
    /// Appends into an existing list without clearing it, and does nothing if either argument is
    /// null.
    /// </summary>
    private void ArrayToList(List<uint> pkList, uint[] array)
    {
        if (pkList == null || array == null)
        {
            return;
        }

        for (int i = 0; i < array.Length; i++)
        {
            // Zero ends the data: [4, 9, 0, 7] appends only 4 and 9, so a zero in the middle of a
            // table array hides everything after it.
            if (array[i] == 0)
            {
                break;
            }
            pkList.Add(array[i]);
        }
    }
    /// <summary>
    /// The short overload follows the same zero-terminated rule.
    /// </summary>
    private void ArrayToList(List<short> pkList, short[] pkgArray)
    {
        if (pkList == null || pkgArray == null)
        {
            return;
        }

        for (int i = 0; i < pkgArray.Length; i++)
        {
            if (pkgArray[i] == 0)
            {
                break;
            }
            pkList.Add(pkgArray[i]);
        }
    }

    /// <summary>
    /// Groups records by theme tag; each record becomes one random map variant, and its index within
    /// the group becomes Record. For example, the third record sharing a theme gets 2.
    /// </summary>
    private bool InitGamePloy(RecordTable<ResGamePloy> pkData)
    {
        if (pkData == null)
        {
            return false;
        }

        // Assigned before the loop so that GetGamePloyList can find the group lists this loop has
        // already created.
        GamePloyDic = new Dictionary<short, List<SuitGamePloy>>();
        List<SuitGamePloy> pkList = null;
        for (int i = 0; i < pkData.RecordNum; i++)
        {
            ResGamePloy pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }
            pkList = GetGamePloyList(pkRes.nThemeTag);
            if (null == pkList)
            {
                pkList = new List<SuitGamePloy>();
                GamePloyDic[pkRes.nThemeTag] = pkList;
            }
            if (pkList == null)
            {
                continue;
            }
            SuitGamePloy pkPloy = new SuitGamePloy();
            pkPloy.Record = (uint)pkList.Count;
            ArrayToList(pkPloy.lstBlockGroup, pkRes.BlockGroupList);
            ArrayToList(pkPloy.lstWeight, pkRes.BlockGroupRateList);
            pkList.Add(pkPloy);
            // A count mismatch or an empty group list is only logged; the variant stays in its
            // group.
            if (pkPloy.lstBlockGroup.Count != pkPloy.lstWeight.Count)
            {
                Log.LogError("TableData::InitGamePloy->group count not equal rate cout! ployid=" + pkRes.dwID);
            }
            if (pkPloy.lstBlockGroup.Count == 0)
            {
                Log.LogError("TableData::InitGamePloy->blockgroup count is zero! id=" + pkRes.dwID);
            }
        }
        return true;
    }
    private int GetTotalThemeNum()
    {
        if (GamePloyDic == null)
        {
            return 0;
        }
        return GamePloyDic.Count;
    }
    /// <summary>
    /// Picks a random index below the number of themes and returns the key at that position in the
    /// dictionary's enumeration order, narrowed from short to byte.
    /// </summary>
    public byte GetRandomGameThemeID()
    {
        if (GamePloyDic == null)
        {
            return 0;
        }

        int iIndex = RandomUtil.Instance._Ran.Next(GetTotalThemeNum());
        byte ployID;
        var iter = GamePloyDic.Keys.GetEnumerator();
        while (iter.MoveNext())
        {
            ployID = (byte)iter.Current;
            // The test reads the index before it is decremented. With index 1, the first key
            // checks 1 <= 0 and fails, and the second key checks 0 <= 0 and is returned. If the
            // loop ends without a match, 0 is returned, the same as for a null dictionary.
            if (iIndex-- <= 0)
            {
                return ployID;
            }
        }

        return 0;
    }
    public List<SuitGamePloy> GetGamePloyList(short wPloyGroup)
    {
        if (GamePloyDic == null)
        {
            return null;
        }
        List<SuitGamePloy> pkList = null;
        GamePloyDic.TryGetValue(wPloyGroup, out pkList);
        return pkList;
    }

    /// <summary>
    /// Groups block ploys by their block group tag; several records with the same tag become
    /// alternatives in one list.
    /// </summary>
    private bool InitBlockPloy(RecordTable<ResBlockPloy> pkData)
    {
        if (pkData == null)
        {
            return false;
        }

        // Assigned before the loop, as in InitGamePloy, because GetBlockPloyList reads it while
        // the lists are being built.
        BlockPloyDic = new Dictionary<short, List<SuitBlockPloy>>();
        List<SuitBlockPloy> pkList = null;
        for (int i = 0; i < pkData.RecordNum; i++)
        {
            ResBlockPloy pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }
            pkList = GetBlockPloyList(pkRes.nBlockGroupTag);
            if (null == pkList)
            {
                pkList = new List<SuitBlockPloy>();
                BlockPloyDic[pkRes.nBlockGroupTag] = pkList;
            }
            if (pkList == null)
            {
                continue;
            }
            SuitBlockPloy pkPloy = new SuitBlockPloy();
            // The group tag is also kept on each ploy, widened from short to uint.
            pkPloy.tag = (uint)pkRes.nBlockGroupTag;
            // Only bBossAppear equal to 1 lets the block's bosses appear.
            pkPloy.bossAppear = (1 == pkRes.bBossAppear);
            ArrayToList(pkPloy.listBlockID, pkRes.BlockList);
            ArrayToList(pkPloy.listBlockWeight, pkRes.BlockRateList);
            pkList.Add(pkPloy);
            // A mismatch between block and weight counts is only logged; the ploy stays in its
            // list.
            if (pkPloy.listBlockID.Count != pkPloy.listBlockWeight.Count)
            {
                Log.LogError("TableData::InitBlockPloy->block count not equal rate count! id=" + pkRes.dwID);
            }
        }
        return true;
    }
    public List<SuitBlockPloy> GetBlockPloyList(short blockGroupTag)
    {
        if (BlockPloyDic == null)
        {
            return null;
        }
        List<SuitBlockPloy> pkList = null;
        BlockPloyDic.TryGetValue(blockGroupTag, out pkList);
        return pkList;
    }

    private bool InitGameBlock(RecordTable<ResGameBlock> pkData)
    {
        if (pkData == null)
        {
            return false;
        }

        GameBlockDic = new Dictionary<uint, SuitGameBlock>();
        for (int i = 0, max = pkData.RecordNum; i < max; i++)
        {
            ResGameBlock pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }
            // The first record for each block id is kept; later duplicates are logged and skipped.
            if (GameBlockDic.ContainsKey(pkRes.dwBlockID))
            {
                Log.LogError("TableData::InitGameBlock->contain key. id=" + pkRes.dwBlockID);
                continue;
            }
            SuitGameBlock pkBlock = new SuitGameBlock();
            pkBlock.id = pkRes.dwBlockID;
            pkBlock.prefabName = ComUtil.GetUTF8StringFromTableData(pkRes.szBlockPrefab);
            // ArrayToList cuts the difficulty, weight and boss arrays at their first zero, so a
            // zero boss id ends the boss list.
            ArrayToList(pkBlock.levelConfigArr, pkRes.DiffList);
            ArrayToList(pkBlock.levelConfigWeightArr, pkRes.RateList);
            ArrayToList(pkBlock.listBoss, pkRes.BossList);
            GameBlockDic.Add(pkBlock.id, pkBlock);
        }
        return true;
    }
    public SuitGameBlock GetGameBlock(uint dwBlockID)
    {
        if (GameBlockDic == null)
        {
            return null;
        }
        SuitGameBlock pkBlock = null;
        if (GameBlockDic.TryGetValue(dwBlockID, out pkBlock))
        {
            return pkBlock;
        }
        return null;
    }

    /// <summary>
    /// 获取Boss数据
    /// </summary>
    /// <param name="bossID">Boss ID</param>
    /// <returns>Boss数据</returns>
    public ResGameBoss GetGameBoss(uint bossID)
    {
        if (ResGameBossTable == null)
        {
            return null;
        }

        // Searched linearly on every call rather than through a dictionary; the first record with
        // the id is returned.
        for (int i = 0, max = ResGameBossTable.RecordNum; i < max; ++i)
        {
            ResGameBoss boss = ResGameBossTable.GetRecord(i);
            if (boss != null &&
                boss.dwBossID == bossID)
            {
                return boss;
            }
        }
        return null;
    }


    private bool IniGameBossQte(RecordTable<ResGameBossQte> pkData)
    {
        if (pkData == null)
        {
            return false;
        }
        GameBossQteDic = new Dictionary<uint, SuitGameBossQte>();
        for (int i = 0, max = pkData.RecordNum; i < max; i++)
        {
            ResGameBossQte pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }
            if (GameBossQteDic.ContainsKey(pkRes.dwQteTeamID))
            {
                Log.LogError("TableData::IniGameBossQte->contain key. dwQteTeamID=" + pkRes.dwQteTeamID);
                continue;
            }
            SuitGameBossQte pkTeam = new SuitGameBossQte();
            pkTeam.sectionType = (QTESECTION_TYPE)pkRes.nQteSectionType;
            pkTeam.id = pkRes.dwQteTeamID;
            // The table's success tiers map onto the team's tiers, Fire to Mid, Cool to High and
            // Safe to Low, for both the next team and the damage bonus.
            pkTeam.nextTeamMid = pkRes.dwFireSuccTeamID;
            pkTeam.nextTeamHigh = pkRes.dwCoolSuccTeamID;
            pkTeam.nextTeamLow = pkRes.dwSafeSuccTeamID;
            pkTeam.damageMid = pkRes.dwFireSuccAttackAddition;
            pkTeam.damageHigh = pkRes.dwCoolSuccAttackAddition;
            pkTeam.damageLow = pkRes.dwSafeSuccAttackAddition;
            // These byte flags count as true for any nonzero value, unlike bossAppear in
            // InitBlockPloy, which needs exactly 1.
            pkTeam.attackBoss = (0 != pkRes.bHurtBossIfSucc);
            pkTeam.checkinHP = pkRes.dwCheckinBossHP;
            pkTeam.checkinTeamID = pkRes.dwCheckinBossHPTeamID;
            pkTeam.killAnim = ComUtil.GetUTF8StringFromTableData(pkRes.szKillBossAnimName);
            pkTeam.escapeAnim = ComUtil.GetUTF8StringFromTableData(pkRes.szBossEscapeAnimName);
            pkTeam.isKO = (0 != pkRes.bIsHurtKO);
            pkTeam.reduceHeroHP = (0 != pkRes.bHeroHurtIfFail);
            pkTeam.failTeamID = pkRes.dwFailureTeamID;
            pkTeam.deadAnim = ComUtil.GetUTF8StringFromTableData(pkRes.szDeadAnimName);
            ArrayToList(pkTeam.qteResIDs, pkRes.ListQteRes);
            GameBossQteDic.Add(pkTeam.id, pkTeam);
            // A team with no QTE resources is logged only after it is added, so lookups still
            // return it.
            if (pkTeam.qteResIDs.Count <= 0)
            {
                Log.LogError("TableData::IniGameBossQte->ListQteRes count is 0. id=" + pkTeam.id);
            }
        }
        return true;
    }
    public SuitGameBossQte GetGameBossQte(uint dwQteTeamID)
    {
        if (GameBossQteDic == null)
        {
            return null;
        }
        SuitGameBossQte pkTeam = null;
        if (GameBossQteDic.TryGetValue(dwQteTeamID, out pkTeam))
        {
            return pkTeam;
        }
        return null;
    }

    private bool IniGameQteRes(RecordTable<ResGameQteRes> pkData)
    {
        if (pkData == null)
        {
            return false;
        }
        GameQteResDic = new Dictionary<uint, SuitGameQteRes>();
        for (int i = 0, max = pkData.RecordNum; i < max; i++)
        {
            ResGameQteRes pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }
            if (GameQteResDic.ContainsKey(pkRes.dwQteResID))
            {
                Log.LogError("TableData::IniGameQteRes->contain key. dwQteResID=" + pkRes.dwQteResID);
                continue;
            }
            SuitGameQteRes pkQteRes = new SuitGameQteRes();
            pkQteRes.id = pkRes.dwQteResID;
            pkQteRes.preAnim = ComUtil.GetUTF8StringFromTableData(pkRes.szPreAnimName);
            pkQteRes.qteAnim = ComUtil.GetUTF8StringFromTableData(pkRes.szQteAnimName);
            pkQteRes.maxFailCount = pkRes.bAllowFailNum;
            // Score tiers map Safe to pass, Fire to good and Cool to perfect.
            pkQteRes.passScore = pkRes.iSafeScore;
            pkQteRes.goodScore = pkRes.iFireScore;
            pkQteRes.perfectScore = pkRes.iCoolScore;
            ArrayToList(pkQteRes.functionIDs, pkRes.ListQteID);
            // The per-step score lists are zero-terminated like the id lists, so a score of 0 ends
            // the list at that point.
            ArrayToList(pkQteRes.coolScores, pkRes.ListCoolScore);
            ArrayToList(pkQteRes.fireScores, pkRes.ListFireScore);
            ArrayToList(pkQteRes.safeScores, pkRes.ListSafeScore);
            GameQteResDic.Add(pkQteRes.id, pkQteRes);
            if (pkQteRes.functionIDs.Count <= 0)
            {
                Log.LogError("TableData::IniGameQteRes->ListQteID count is 0. id=" + pkQteRes.id);
            }
        }
        return true;
    }
    public SuitGameQteRes GetGameQteRes(uint dwQteResID)
    {
        if (GameQteResDic == null)
        {
            return null;
        }
        SuitGameQteRes pkQteRes = null;
        if (GameQteResDic.TryGetValue(dwQteResID, out pkQteRes))
        {
            return pkQteRes;
        }
        return null;
    }

    private bool IniGameQteFunction(RecordTable<ResGameQteFunction> pkData)
    {
        if (pkData == null)
        {
            return false;
        }
        GameQteFunctionDic = new Dictionary<uint, SuitGameQteFunction>();
        for (int i = 0, max = pkData.RecordNum; i < max; i++)
        {
            ResGameQteFunction pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }
            // Duplicates keep the first function record. The copy below goes field by field, with
            // no checks on the timing values.
            if (GameQteFunctionDic.ContainsKey(pkRes.dwQteID))
            {
                Log.LogError("TableData::IniGameQteFunc->contain key. dwQteID=" + pkRes.dwQteID);
                continue;
            }
            SuitGameQteFunction pkQte = new SuitGameQteFunction();
            pkQte.id = pkRes.dwQteID;
            pkQte.qteType = pkRes.bQteType;
            pkQte.responseTime = pkRes.dwTotalTime;
            pkQte.slideDirection = pkRes.bSlideDirection;
            pkQte.slideCoolTime = pkRes.dwSlideCoolTime;
            pkQte.slideFireTime = pkRes.dwSlideFireTime;
            pkQte.slideSafeTime = pkRes.dwSlideSafeTime;
            pkQte.slideNumPerSec = pkRes.bSlideNumPerSec;
            pkQte.slidePerfectNumPerSec = pkRes.bSlidePerfectNumPerSec;
            pkQte.clickNumPerSec = pkRes.bClickNumPerSec;
            pkQte.clickPerfectNumPerSec = pkRes.bClickPerfectNumPerSec;
            pkQte.fastDownFailTime = pkRes.nFastDownFailTime;
            pkQte.fastDownTime = pkRes.nFastDownTime;
            pkQte.normalDownTime = pkRes.nNormalDownTime;
            pkQte.perfectDownTime = pkRes.nPerfectDownTime;
            pkQte.slowDownTime = pkRes.nSlowDownTime;
            pkQte.pressDuraTime = pkRes.nPressTotalTime;
            pkQte.fastUpFailTime = pkRes.nFastUpFailTime;
            pkQte.fastUpTime = pkRes.nFastUpTime;
            pkQte.normalUpTime = pkRes.nNormalUpTime;
            pkQte.perfectUpTime = pkRes.nPerfectUpTime;
            pkQte.slowUpTime = pkRes.nSlowUpTime;
            pkQte.traceShapeName = ComUtil.GetUTF8StringFromTableData(pkRes.szTraceShapeName);
            GameQteFunctionDic.Add(pkQte.id, pkQte);
        }
        return true;
    }
    public SuitGameQteFunction GetGameQteFunction(uint dwQteID)
    {
        if (GameQteFunctionDic == null)
        {
            return null;
        }
        SuitGameQteFunction pkQte = null;
        if (GameQteFunctionDic.TryGetValue(dwQteID, out pkQte))
        {
            return pkQte;
        }
        return null;
    }

    /// <summary>
    /// Groups load records by theme id, keeping table order inside each list.
    /// </summary>
    private bool InitGameLoad(RecordTable<ResGameLoad> pkData)
    {
        if (pkData == null)
        {
            return false;
        }

        GameLoadDic = new Dictionary<byte, List<ResGameLoad>>();
        for (int i = 0; i < pkData.RecordNum; ++i)
        {
            ResGameLoad pkRes = pkData.GetRecord(i);
            if (pkRes == null)
            {
                continue;
            }

            List<ResGameLoad> pkList = null;
            // Records are grouped by theme id in table order. A theme with no records gets no
            // entry, so GetGameLoadList returns null for it.
            if (!GameLoadDic.TryGetValue(pkRes.bThemeID, out pkList))
            {
                pkList = new List<ResGameLoad>();
                GameLoadDic.Add(pkRes.bThemeID, pkList);
            }
            if (null != pkList)
                pkList.Add(pkRes);
        }
        return true;
    }
    public List<ResGameLoad> GetGameLoadList(byte byThemeID)
    {
        if (GameLoadDic == null)
        {
            return null;
        }
        List<ResGameLoad> pkList = null;
        if (GameLoadDic.TryGetValue(byThemeID, out pkList))
        {
            return pkList;
        }
        return null;
    }
	
    /// <summary>
    /// 加载根据角色protobuf编号获取角色类型
    /// </summary>
    private bool LoadActorType(string path)
    {
        // Each line has the form key=prefab. Returning false stops parsing but leaves the entries
        // added so far in ActorType2Prefab.
        TextAsset text = Resources.Load(path) as TextAsset;
        if (text == null)
        {
            return false;
        }
        string data = text.text;
        string[] lines = data.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            // Blank lines and lines without '=' are skipped.
            if (line == string.Empty || line.IndexOf("=") < 0)
            {
                continue;
            }
            // The text was split on \n alone, so a trailing \r from Windows line endings is
            // removed here.
            line = line.Replace("\r", string.Empty);
            string[] map = line.Split('=');
            if (map.Length < 1)
            {
                return false;
            }
            // byte.Parse throws on text that is not a whole number from 0 to 255, and the
            // exception also ends LoadData.
            byte key = byte.Parse(map[0]);
            string value = null;
            // A repeated key ends loading with false. Calling this a second time on the filled
            // dictionary stops on its first line.
            if (ActorType2Prefab.TryGetValue(key, out value))
            {
                return false;
            }
            // Only a line with exactly one '=' gets a value; "5=a=b" splits into three parts and
            // stores null for key 5.
            if (map.Length == 2)
            {
                value = map[1];
            }
            if (value != null && value != string.Empty && value.EndsWith(".prefab"))
            {
                // ".prefab" is seven characters, so "3=Actors/Zombie.prefab" stores
                // "Actors/Zombie"; "4=" stores an empty string.
                value = value.Substring(0, value.Length - 7);//从每行末尾去除.prefab
            }
            ActorType2Prefab.Add(key, value);
        }

        // Releases the text asset once every line has been read.
        Resources.UnloadAsset(text);
        return true;
    }
    /// <summary>
    /// 从文档得到角色类型列表
    /// </summary>
    /// <returns>角色类型列表</returns>
    public List<byte> GetAllActorType()
    {
        // Returns a new list of the keys, so changing it does not touch the map; the order follows
        // the dictionary's enumeration.
        return new List<byte>(ActorType2Prefab.Keys);
    }
    /// <summary>
    /// 根据角色的typeId获取角色对应的预制体名称
    /// </summary>
    /// <param name="typeId">角色类型对应的编号</param>
    /// <returns>角色类型对应的预制体名称</returns>
    public string GetActorPrefabByType(byte typeId)
    {
        string path =null;
        // Returns null for an unknown type id, and null or empty for a known id whose line had no
        // usable value.
        ActorType2Prefab.TryGetValue(typeId,out path);
        return path;
    }
}
