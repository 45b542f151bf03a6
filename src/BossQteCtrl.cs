/*
 * Runs a boss quick-time-event sequence as a state machine with Enter, Playing and Leave states.
 * When the hero touches heroTrigger, the main camera and hero stop, the Enter state starts and
 * entryBossQte is queued. On finishShowBossQte, the main camera and hero are swapped for the QTE
 * camera and props, the Playing state starts and the boss's first QTE team runs. Each team picks a
 * random QTE resource, plays its pre-animation and then its main animation, and shows its prompts
 * one at a time through QteMgr, adding up a score for each result. CalculateJudgmentScore then
 * damages the hero or the boss and picks the next team, a death, or an end animation; exitBossQte
 * restores the main view and finishShowNormalCam sets the hero running again.
 */
using UnityEngine;

using star_def; // ResGameBoss
using System;

/// <summary>
/// boss qte控制器
/// </summary>
public class BossQteCtrl : JRActor, IEventListener
{
    /// <summary>
    /// qte心相机
    /// </summary>
    public NormalCamera qteCamera;

    /// <summary>
    /// 玩家实体
    /// </summary>
    public GameObject objHero;

    /// <summary>
    /// 角色武器
    /// </summary>
    public GameObject objWeapon;

    /// <summary>
    /// 起点和终点的中线
    /// </summary>
    public GameObject objLine;

    /// <summary>
    /// boss实体
    /// </summary>
    public GameObject objBoss;

    /// <summary>
    /// 玩家剩余位置
    /// </summary>
    public GameObject heroLeavePos;

    /// <summary>
    /// 用于插值的空物体
    /// </summary>
    public GameObject lerpObject;

    /// <summary>
    /// 玩家触发区域
    /// </summary>
    public ActorTrigger heroTrigger;

    /// <summary>
    /// 策划表中的boss配置数据结构
    /// </summary>
    ResGameBoss bossRes;

    /// <summary>
    /// Runtime boss stats built from bossRes in the BossRes setter; its HP and defense feed the
    /// damage math and decide the kill, escape and checkpoint branches in CalculateJudgmentScore.
    /// </summary>
    BossData bossData;

    /// <summary>
    /// 当前qte组id
    /// </summary>
    uint curTeamID;

    /// <summary>
    /// 当前qte组配置数据的结构
    /// </summary>
    SuitGameBossQte qteTeam;

    /// <summary>
    /// 一轮qte的总判定预期和实际值的偏差
    /// </summary>
    uint totalScore;

    /// <summary>
    /// 当前需要播放的qteUI的id
    /// </summary>
    int shootIndex;

    /// <summary>
    /// 当前循环过程中上一次的qte组的结构
    /// </summary>
    SuitGameQteRes qteRes;

    /// <summary>
    /// 一轮qte中失败的次数
    /// </summary>
    int failCount;

    /// <summary>
    /// 死亡状态的暂停延迟计时器
    /// </summary>
    uint deadDelayTimer;

    /// <summary>
    /// Every event gets the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint id) {
        return 0;
    }

    /// <summary>
    /// 策划表中的boss配置数据结构
    /// </summary>
    [HideInInspector]
    public ResGameBoss BossRes {
        get { return bossRes; }
        // Each assignment builds a new BossData from the value, so setting BossRes again replaces
        // the boss stats; UnFill clears only the backing field and leaves bossData in place.
        set
        {
            bossRes = value;

            bossData = new BossData(value);
        }
    }

    /// <summary>
    /// Each missing reference is only logged, and Awake goes on; the SetActive calls below
    /// dereference qteCamera, objHero, objWeapon, objLine and objBoss, so if any of them is null,
    /// those calls throw.
    /// </summary>
    public void Awake() {
        
        if (null == qteCamera) {
            Log.LogError("BossQteCtrl::Awake->qteCamera is null.");
        }

        if (null == objHero) {
            Log.LogError("BossQteCtrl::Awake->objHero is null.");
        }

        if (null == objWeapon) {
            Log.LogError("BossQteCtrl::Awake->objWeapon is null.");
        }

        if (null == objLine) {
            Log.LogError("BossQteCtrl::Awake->objLine is null.");
        }

        if (null == objBoss) {
            Log.LogError("BossQteCtrl::Awake->objBoss is null.");
        }

        if (null == heroLeavePos) {
            Log.LogError("BossQteCtrl::Awake->heroLeavePos is null.");
        }

        if (null == animation) {
            Log.LogError("BossQteCtrl::Awake->animation is null.");
        }

        // The states are registered here so that OnTrigger and HandleEvent can switch among them
        // by id.
        RegistState(new BossQteStateEnter());
        RegistState(new BossQteStatePlaying());
        RegistState(new BossQteStateLeave());

        // 相机隐藏
        qteCamera.gameObject.SetActive(false);

        // 玩家隐藏
        objHero.SetActive(false);

        // 武器隐藏
        objWeapon.SetActive(false);

        // 中线
        objLine.SetActive(false);

        // boss隐藏
        objBoss.SetActive(false);
    }

    /// <summary>
    /// The same three events are attached here and detached in OnDestroy, and only while a
    /// GameLogic instance exists.
    /// </summary>
    void Start() {
        if (GameLogic.HasInstance) {
            GameLogic.Instance.AttachListenerNow(this, GameEvent.finishShowBossQte);
            GameLogic.Instance.AttachListenerNow(this, GameEvent.exitBossQte);
            GameLogic.Instance.AttachListenerNow(this, GameEvent.finishShowNormalCam);
        }
    }

    void OnDestroy() {
        if (GameLogic.HasInstance) {
            GameLogic.Instance.DetachListenerNow(this, GameEvent.finishShowBossQte);
            GameLogic.Instance.DetachListenerNow(this, GameEvent.exitBossQte);
            GameLogic.Instance.DetachListenerNow(this, GameEvent.finishShowNormalCam);
        }
    }

    /// <summary>
    /// Returns false for every event, handled or not.
    /// </summary>
    public bool HandleEvent(uint eventID, object param1, object param2) {

        switch (eventID)
        {
            case GameEvent.finishShowBossQte:
                {
                    // 隐藏主相机
                    GameCtrl.Instance.mainCamera.gameObject.SetActive(false);
                    // 隐藏玩家
                    GameCtrl.Instance.hero.gameObject.SetActive(false);

                    // 显示qte相机
                    qteCamera.gameObject.SetActive(true);
                    // 显示玩家
                    objHero.SetActive(true);
                    // 显示武器
                    objWeapon.SetActive(true);
                    // 显示中线
                    objLine.SetActive(true);
                    // 显示boss
                    objBoss.SetActive(true);

                    // Playing's OnEnter starts the default animation, and StartQTEProcess then
                    // plays the QTE's own clip on top of it.
                    SwitchState(BossQteState.Playing);

                    StartQTEProcess(bossRes.dwBeginQteTeamID);
                }
                break;
            case GameEvent.exitBossQte:
                {
                    // 玩家位置
                    GameCtrl.Instance.hero.curLane = Hero.Lane.middleMain;
                    // The hero is placed at heroLeavePos in the middle main lane before it is
                    // shown again.
                    GameCtrl.Instance.hero.CachedTransform.position = heroLeavePos.transform.position;
                    // 显示玩家
                    GameCtrl.Instance.hero.gameObject.SetActive(true);

                    // 修改主相机的位置及朝向，更新主相机
                    GameCtrl.Instance.mainCamera.CachedTransform.position = qteCamera.CachedTransform.position;
                    // The main camera takes the QTE camera's pose, so the Normal camera state
                    // starts from the view the player last saw.
                    GameCtrl.Instance.mainCamera.CachedTransform.rotation = qteCamera.CachedTransform.rotation;
                    GameCtrl.Instance.mainCamera.gameObject.SetActive(true);
                    GameCtrl.Instance.mainCamera.SwitchState(MainCameraState.Normal);

                    // Leave waits until the hero is in front of the main camera and more than 3
                    // units away, and then queues finishShowNormalCam.
                    SwitchState(BossQteState.Leave);

                    // 隐藏qte相机
                    qteCamera.gameObject.SetActive(false);
                    // 隐藏玩家
                    objHero.SetActive(false);
                    // 隐藏武器对象
                    objWeapon.SetActive(false);
                    // 隐藏中线
                    objLine.SetActive(false);
                    // 隐藏boss
                    objBoss.SetActive(false);
                }
                break;
            case GameEvent.finishShowNormalCam:
                {
                    // Ends the Leave state and gives control back to the hero's Run state.
                    StopState();

                    GameCtrl.Instance.hero.SwitchState(HeroState.Run);
                }
                break;
            default:break;
        }

        return false;
    }

    public override EActorType GetActorType() {
        return EActorType.bossQTE;
    }

    public override void OnTrigger(ActorTrigger trigger) {
        if(heroTrigger == trigger) {
            // 停止boss摄像机和英雄
            GameCtrl.Instance.mainCamera.StopState();
            GameCtrl.Instance.hero.StopState();

            SwitchState(BossQteState.Enter);

            // This actor is sent as param1; the Enter state moves the main camera onto qteCamera
            // and queues finishShowBossQte once it is close.
            GameLogic.Instance.QueueEventNow(GameEvent.entryBossQte, this, null);
        }
    }

    public override void UnFill() {
        bossRes = null;
    }

    private void StartQTEProcess(uint teamID) {
        curTeamID = teamID;
        deadDelayTimer = 0;

        PlayQTETeam(curTeamID);
    }

    /// <summary>
    /// Only queues exitBossQte; the teardown itself happens when HandleEvent receives that event.
    /// </summary>
    private void EndQTEProcess() {
        GameLogic.Instance.QueueEventNow(GameEvent.exitBossQte);
    }

    private void PlayQTETeam(uint teamID) {
        qteTeam = TableData.Single.GetGameBossQte(teamID);
        if (null == qteTeam) {
            Log.LogError("BossQteCtrl::PlayQTETeam->excel config error, don't get 'SuitGameBossQte', teamID="+teamID);
            EndQTEProcess();
            return;
        }

        // One QTE resource is picked at random from the team's list, so replaying a team can give
        // a different sequence.
        PlayQTE(RandomUtil.Instance.GetListItemRandom(qteTeam.qteResIDs));
    }

    private void PlayQTE(uint qteResID) {
        qteRes = TableData.Single.GetGameQteRes(qteResID);
        if (null == qteRes) {
            Log.LogError("BossQteCtrl::PlayQTE->excel config error, don't get 'SuitGameQteRes', qteResID=" + qteResID);
            EndQTEProcess();
            return;
        }

        // A resource with no prompts can't be scored, so the sequence ends.
        if(qteRes.functionIDs.Count <= 0) {
            Log.LogError("BossQteCtrl::PlayQTE->qte function count is 0, qteResID=" + qteResID);
            EndQTEProcess();
            return;
        }

        // If the pre-animation clip exists, it plays at normal speed, and EndMovie with its name
        // later starts the main movie; otherwise the main movie starts at once.
        AnimationState animationState = animation[qteRes.preAnim];
        if(null != animationState) {
            animationState.speed = 1.0f;
            animation.Play(qteRes.preAnim);
        }
        else {
            PlayQTEMovie();
        }
    }

    /// <summary>
    /// 播放qte主动画
    /// </summary>
    private void PlayQTEMovie() {
        if (null == qteRes) {
            Log.LogError("BossQteCtrl::PlayQTEMovie->m_qteRes is null!! logic error!");
            EndQTEProcess();
            return;
        }

        if (qteRes.qteAnim.Length == 0) {
            Log.LogError("BossQteCtrl::PlayQTEMovie->m_qteRes QteAnim is null!! qte resid=" + qteRes.id);
            EndQTEProcess();
            return;
        }

        // Adds up the response times of all prompts; a prompt id missing from the table adds
        // nothing.
        float totalTime = 0;
        for(int i = 0; i < qteRes.functionIDs.Count; i++) {
            SuitGameQteFunction gameQteFunction = TableData.Single.GetGameQteFunction(qteRes.functionIDs[i]);
            if(null != gameQteFunction) {
                totalTime += gameQteFunction.responseTime;
            }
        }

        if(0 == totalTime) {
            Log.LogError("BossQteCtrl::PlayQTE->excel config error, totalTime is 0, qteResID=" + qteRes.id);
            EndQTEProcess();
            return;
        }

        AnimationState animationState = animation[qteRes.qteAnim];
        if (null == animationState) {
            Log.LogError("BossQteCtrl::PlayQTE->get qte animation error, no animation, qteResID=" + qteRes.id + " animation name=" + qteRes.qteAnim);
            EndQTEProcess();
            return;
        }

        // The clip is stretched to last as long as all the prompts, with responseTime taken as
        // milliseconds: a 2 s clip with 1500 + 2500 gives speed 2 / 4000 * 1000 = 0.5, so it plays
        // over 4 s.
        animationState.speed = animationState.length / totalTime * 1000;
        animation.CrossFade(qteRes.qteAnim);

        // The counters are reset for each round before the first prompt is shown.
        totalScore = 0;
        shootIndex = 0;
        failCount = 0;

        ShowQteUI(qteRes.functionIDs[0]);
    }

    private void ShowQteUI(uint functionID) {
        SuitGameQteFunction function = TableData.Single.GetGameQteFunction(functionID);
        if (null == function) {
            EndQTEProcess();
            return;
        }
        // QteMgr calls OnShowQteUIFinish with this function and the player's result.
        QteMgr.QTEStart(function, OnShowQteUIFinish);
    }

    private void OnShowQteUIFinish(SuitGameQteFunction function, EQTEResultType result) {
        // A callback that comes after the last prompt, or one whose function id is not the prompt
        // at shootIndex, ends the sequence.
        if(shootIndex >= qteRes.functionIDs.Count) {
            EndQTEProcess();
            return;
        }

        if (qteRes.functionIDs[shootIndex] != function.id) {
            EndQTEProcess();
            return;
        }

        switch (result)
        {
            // The score lists are indexed by prompt position; a missing entry adds nothing.
            case EQTEResultType.COOL:
                if (shootIndex < qteRes.coolScores.Count) {
                    totalScore += qteRes.coolScores[shootIndex];
                }
                break;
            case EQTEResultType.FIRE:
                if (shootIndex < qteRes.fireScores.Count) {
                    totalScore += qteRes.fireScores[shootIndex];
                }
                break;
            case EQTEResultType.SAFE:
                if (shootIndex < qteRes.safeScores.Count ) {
                    totalScore += qteRes.safeScores[shootIndex];
                }
                break;
            case EQTEResultType.FAIL:
                {
                    // A FAIL adds no score; once failures go past maxFailCount (a second FAIL when
                    // it is 1), the round is judged at -1 at once.
                    ++failCount;
                    if(failCount > qteRes.maxFailCount) {
                        CalculateJudgmentScore(-1);
                        return;
                    }
                }
                break;
            default: break;
        }

        // The next prompt is shown only after the current one is scored; after the last one, the
        // summed score is judged.
        ++shootIndex;
        if(shootIndex >= qteRes.functionIDs.Count) {
            CalculateJudgmentScore((int)totalScore);
        }
        else {
            ShowQteUI(qteRes.functionIDs[shootIndex]);
        }
    }

    /// <summary>
    /// 一次qte流程的积分判定
    /// </summary>
    /// <param name="score">最后的得分</param>
    private void CalculateJudgmentScore(int score) {
        // 判定结束，立即停止动画播放
        animation.Stop();

        // 判定失败
        if (score < qteRes.passScore) {
            // Failure: a KO team plays the death animation; otherwise the hero may lose HP, and
            // then the team is retried or the fail team plays.
            Log.LogPrint("qte->fail.");
            // 播放死亡动画
            if (qteTeam.isKO) {
                Log.LogPrint("qte->is ko.");
                PlayDeadAnim(qteTeam.deadAnim);
            }
            else { // boss不会击晕我
                if (qteTeam.reduceHeroHP) {
                    // Hero damage is boss attack minus player defense, at least 1: attack 30 and
                    // defense 12 gives 18, while defense 40 gives 1.
                    int reduceHP = (int)(BossRes.dwBossAttack - PlayerData.instance.GetDefense());
                    if (reduceHP <= 0) reduceHP = 1;

                    Log.LogPrint("qte->reduce hero hp. point=" + reduceHP);
                    GameInfoData.instance.ReduceHP((uint)reduceHP, EReduceHPReason.qteFail);
                    // If the hit leaves the hero at 0 HP, the hero dies and no team is retried.
                    if(0 == GameInfoData.instance.HerCurHP) {
                        Log.LogPrint("qte->hero no hp, die");
                        PlayDeadAnim(qteTeam.deadAnim);
                        return;
                    }
                }
                // 没有失败队伍
                if (0 == qteTeam.failTeamID)
                {
                    Log.LogPrint("qte->no fail team id. replay");
                    // 播放当前队伍
                    PlayQTE(qteRes.id);
                }
                else
                {
                    Log.LogPrint("qte->play fail team id = " + qteTeam.failTeamID);
                    // 播放配置的队伍
                    PlayQTETeam(qteTeam.failTeamID);
                }
            }
        }
        else { // 判定成功
            // Success: the damage tier comes from the score, for example goodScore 60 and
            // perfectScore 90 with a score of 75 gives damageMid.
            Log.LogPrint("qte->success");
            // 玩家英雄攻击Boss
            if (qteTeam.attackBoss) {
                uint damage = 0;
                if (score < qteRes.goodScore) {
                    damage = qteTeam.damageLow;
                }
                else if (score < qteRes.perfectScore) {
                    damage = qteTeam.damageMid;
                }
                else {
                    damage = qteTeam.damageHigh;
                }

                // Boss damage is the tier value plus player attack minus boss defense, at least 1.
                int reduceHP = (int)(damage + PlayerData.instance.GetAttack() - bossData.GetDefense());
                if (reduceHP <= 0) reduceHP = 1;

                Log.LogPrint("qte->boss reduce hp = " + reduceHP);
                bossData.ReduceHP((uint)reduceHP);
            }

            // If this is the last QTE Team
            if (qteTeam.sectionType == QTESECTION_TYPE.QTESECTION_END) {
                Log.LogPrint("qte->is last team");
                // 播放结束动画
                if (bossData.GetCurHP() == 0) {
                    Log.LogPrint("qte->boss hp is zero. play kill boss anim");
                    PlayEndAnim(qteTeam.killAnim);
                }
                else {
                    Log.LogPrint("qte->boss hp isn't zero. play boss escape anim");
                    PlayEndAnim(qteTeam.escapeAnim);
                }
            }
            else { // Not last team
                Log.LogPrint("qte->isn't last team");
                // 不是最后一组队伍，且Boss的HP被扣到0
                if (bossData.GetCurHP() == 0)
                {
                    Log.LogPrint("qte->set boss hp 1");
                    // 强制设置boss hp为1
                    bossData.AddHP(1);
                }

                // 判断检查点
                if ( bossData.GetCurHP() < qteTeam.checkinHP ) {
                    Log.LogPrint("qte->boss hp is less checkin hp = " + bossData.GetCurHP());
                    // 有检查点组
                    if (qteTeam.checkinTeamID != 0) {
                        Log.LogPrint("qte->play checkin team");
                        _NextPlayQTETeam(qteTeam.checkinTeamID);
                        return;
                    }
                } else {
                    Log.LogPrint("qte->boss hp is more than checkin hp = " + bossData.GetCurHP());
                    if (qteTeam.escapeAnim.Length != 0)
                    {
                        Log.LogPrint("qte->play escape anim = " + qteTeam.escapeAnim);
                        PlayEndAnim(qteTeam.escapeAnim);
                        return;
                    }
                }

                Log.LogPrint("qte->play next qte team");
                // The same thresholds as the damage tiers pick the next team; an id of 0 ends the
                // sequence.
                if ( score < qteRes.goodScore ) {
                    _NextPlayQTETeam(qteTeam.nextTeamLow);
                }
                else if (score < qteRes.perfectScore) {
                    _NextPlayQTETeam(qteTeam.nextTeamMid);
                }
                else {
                    _NextPlayQTETeam(qteTeam.nextTeamHigh);
                }
            }
        }
    }

    /// <summary>
    /// A team id of 0 means there is no next team, so the sequence ends.
    /// </summary>
    private void _NextPlayQTETeam(uint teamID) { 
        if(teamID==0) {
            EndQTEProcess();
        }
        else {
            PlayQTETeam(teamID);
        }
    }

    /// <summary>
    /// If the clip is missing, the sequence ends at once; otherwise EndMovie with the kill or
    /// escape name ends it when the clip finishes.
    /// </summary>
    private void PlayEndAnim(string animName) {
        AnimationState animationState = animation[animName];
        if(null != animationState) {
            Log.LogPrint(animName + " anim get");
            animationState.speed = 1.0f;
            animation.Play(animName);
        }
        else {
            Log.LogPrint(animName + " anim not get");
            EndQTEProcess();
        }
    }

    /// <summary>
    /// If the death clip is missing, the death is handled at once instead of waiting for EndMovie.
    /// </summary>
    private void PlayDeadAnim(string animName) {
        AnimationState animationState = animation[animName];
        if (null != animationState) {
            animationState.speed = 1.0f;
            animation.Play(animName);
        } else {
            QTEDead();
        }
    }

    /// <summary>
    /// 英雄在qte中死亡
    /// </summary>
    private void QTEDead() {
        // 玩家位置
        GameCtrl.Instance.hero.curLane = Hero.Lane.middleMain;
        // Restores the main view the same way exitBossQte does, but with no Leave state, and then
        // shows PanelGameDieMenu.
        GameCtrl.Instance.hero.CachedTransform.position = heroLeavePos.transform.position;
        // 显示玩家
        GameCtrl.Instance.hero.gameObject.SetActive(true);

        // 修改主相机的位置及朝向，更新主相机
        GameCtrl.Instance.mainCamera.CachedTransform.position = qteCamera.CachedTransform.position;
        GameCtrl.Instance.mainCamera.CachedTransform.rotation = qteCamera.CachedTransform.rotation;
        GameCtrl.Instance.mainCamera.gameObject.SetActive(true);
        GameCtrl.Instance.mainCamera.SwitchState(MainCameraState.Normal);

        // 隐藏qte相机
        qteCamera.gameObject.SetActive(false);
        // 隐藏玩家
        objHero.SetActive(false);
        // 隐藏武器对象
        objWeapon.SetActive(false);
        // 隐藏中线
        objLine.SetActive(false);
        // 隐藏boss
        objBoss.SetActive(false);

        WindowMgr.instance.Show("PanelGameDieMenu");
    }

    /// <summary>
    /// Names are checked in order: preAnim starts the main movie, then deadAnim, killAnim and
    /// escapeAnim; if two of these share a name, the earlier check wins.
    /// </summary>
    private void EndMovie(string animName) {
        if (qteRes != null && animName.Equals(qteRes.preAnim)) {
            PlayQTEMovie();
            return;
        }
        if(null != qteTeam) {
            if (animName.Equals(qteTeam.deadAnim)) {
                QTEDead();
                return;
            }
            if (animName.Equals(qteTeam.killAnim)) {
                EndQTEProcess();
                return;
            }
            if (animName.Equals(qteTeam.escapeAnim)) {
                EndQTEProcess();
                return;
            }
        }
    }
}
