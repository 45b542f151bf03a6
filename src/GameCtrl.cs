/*
 * Drives the run's life cycle (load, reset to the menu, start, pause, death, relive and game over)
 * by calling the matching method on the info data, the block controller, the hero and the camera
 * in a fixed order. It also owns the time scale that other code multiplies into its frame deltas
 * through FixByTimeScale. Awake publishes the single instance, and Start subscribes to events and
 * begins the staged load coroutine. HandleEvent routes those events back into the life-cycle
 * methods. The load ends by queuing a game-exit event, so the first menu is reached through the
 * same reset path as a later exit.
 */
using UnityEngine;
using System.Collections;


public class GameCtrl : MonoBehaviour, IEventListener
{
    public int curCharacter;
    public bool gameRest;

    /// <summary>
    /// Used in place of the distance-based scale whenever HeroFlyDur is above zero.
    /// </summary>
    public float flyTimeScale = 2;
    public float runMaxDeltaTimeScale = 1.0f;
    /// <summary>
    /// Race distance at which the run bonus stops growing. It must not be zero, because Awake
    /// divides by it.
    /// </summary>
    public float runMaxDisForDeltaTime = 1000.0f;
    /// <summary>
    /// Computed once in Awake, so later changes to runMaxDisForDeltaTime have no effect until Awake
    /// runs again.
    /// </summary>
    private float invRunMaxDis = 1.0f;

    public float runBaseTimeScale = 1;
    /// <summary>
    /// The raw scale. While the game is paused the TimeScale getter reports 0 but leaves this value
    /// untouched, so play resumes at the same speed.
    /// </summary>
    private float timeScale = 1.0f;

    public Hero hero;
    public NormalCamera mainCamera;

    /// <summary>
    /// Set in Awake, so the most recently woken GameCtrl is the one everyone reaches.
    /// </summary>
    private static GameCtrl instance = null;

    public static GameCtrl Instance { get { return instance; } }
    public static bool HasInstance { get { return instance != null; } }

    public int GetListenerPriority(uint nID)
    {
        return 0;
    }

    public void Awake()
    {
        instance = this;
        invRunMaxDis = 1.0f / runMaxDisForDeltaTime;
    }


    void Start()
    {

        if (GameLogic.HasInstance)
        {
            // From GameLogic only GameExit is subscribed; the info events below come from
            // GameInfoData.
            GameLogic.Instance.AttachListenerNow(this, (uint)eGameEvent.GameExit);
        }

        if (GameInfoData.isValid)
        {
            GameInfoData.instance.AttachListenerNow(this, (uint)eGameInfoEvent.DieHero);
            GameInfoData.instance.AttachListenerNow(this, (uint)eGameInfoEvent.Pause);
            GameInfoData.instance.AttachListenerNow(this, (uint)eGameInfoEvent.DistanceRaceEnd);
        }

        // The coroutine spreads the load over several frames, so hero is still null for a few
        // frames after Start.
        GameLoad(1);
    }

    void OnDestroy()
    {
        // Each detach is guarded because the dispatchers may already be destroyed during teardown.
        if (GameLogic.HasInstance)
        {
            GameLogic.Instance.DetachListenerNow(this, (uint)eGameEvent.GameExit);
        }

        if (GameInfoData.isValid)
        {
            GameInfoData.instance.DetachListenerNow(this, (uint)eGameInfoEvent.DieHero);
            GameInfoData.instance.DetachListenerNow(this, (uint)eGameInfoEvent.Pause);
            GameInfoData.instance.DetachListenerNow(this, (uint)eGameInfoEvent.DistanceRaceEnd);
        }
    }


    /// <summary>
    /// Always returns false, whichever event arrives.
    /// </summary>
    public bool HandleEvent(uint ID, object oParam, object iParam)
    {

        switch (ID)
        {
            case (uint)eGameInfoEvent.DieHero:
                {
                    // oParam must be a boxed uint and iParam a boxed int. Only id 0 leads to
                    // GameDie; any other id is ignored here.
                    uint rID = (uint)oParam;
                    if (rID == 0)
                    {
                        GameDie((EReduceHPReason)(int)iParam);
                    }
                }
                break;
            case (uint)eGameInfoEvent.Pause:
                // oParam must be a boxed bool: true pauses, false resumes.
                GamePause((bool)oParam);
                break;
            case (uint)eGameEvent.DashEnd:
                break;
            
            case (uint)eGameInfoEvent.DistanceRaceEnd:
                UpdateTimeScaleByRaceDistance();
                break;

            case (uint)eGameEvent.GameExit:
                // GameReset already shows the menu; this call shows it again after the reset has
                // finished.
                GameReset();
                WindowMgr.instance.Show("PanelGameMenu");
                break;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// The getter reads the pause flag on every access, so all scaled deltas drop to 0 while
    /// paused. The setter only writes the raw value.
    /// </summary>
    public float TimeScale
    {
        get
        {
            float t;
            if (GameInfoData.instance.isPaused == true)
            {
                t = 0;
            }
            else
            {
                t = timeScale;
            }
            return t;
        }
        set
        {
            timeScale = value;
        }
    }

    /// <summary>
    /// Example: with runBaseTimeScale 1, runMaxDeltaTimeScale 1 and a max distance of 1000, a
    /// distance of 500 gives min(1, 0.5) = 0.5 and a scale of 1.5. A distance of 2000 is clamped to
    /// 1, giving 2.0. While flying, the scale is flyTimeScale no matter the distance.
    /// </summary>
    public void UpdateTimeScaleByRaceDistance()
    {
        var raceProgress = GameInfoData.instance.RaceDistance;

        var deltaFromRace =
            runMaxDeltaTimeScale *
            Mathf.Min(1, raceProgress * invRunMaxDis);
        
        TimeScale =  GameInfoData.instance.HeroFlyDur > 0 ? flyTimeScale:
            runBaseTimeScale + deltaFromRace;
    }

    /// <summary>
    /// Example: at a scale of 1.5 a fixed step of 0.02 becomes 0.03. While paused the result is 0.
    /// </summary>
    public float FixByTimeScale(float delta)
    {
        return TimeScale * delta;
    }

    void ResetTimeScale()
    {
        // Resets to exactly 1, not to runBaseTimeScale.
        TimeScale = 1.0f;
    }


    public void GameLoad(byte mode)
    {
        StartCoroutine(GameLoadCoroutine(mode));
    }

    /// <summary>
    /// Each yield return null pushes the next stage to a later frame. The order is info data, then
    /// blocks, then the hero and effect, then garbage collection, then waiting for the resource
    /// check.
    /// </summary>
    IEnumerator GameLoadCoroutine(byte mode)
    {
        GameInfoData.instance.GameLoad(mode);
        yield return null;

        BlockCtrl.instance.GameLoad(mode);
        yield return null;

        hero = ActorUtil.CreateHero(curCharacter);
        // The loaded smoke effect is not kept here; the same load follows every hero creation
        // below.
        ComUtil.LoadInstance<GameObject>("Effects/smoke02");

        yield return null;

        AppMgr.Gc();
        PlatformMgr.Instance.Gc();

        yield return null;

        // The menu waits for the loading screen's resource check.
        while (!ResCheckProfile.Instance.IsDownLoadOK()) yield return null;
        // The load is over: the loading screen hides before the menu comes.
        GameLogic.Instance.QueueEvent(CommDef.EVENT_LOGIC_BEFORE_CHANGE_SCENE);

        // HandleEvent turns this event into GameReset plus the menu, which finishes the first
        // load.
        GameLogic.Instance.QueueEvent((uint)eGameEvent.GameExit);
    }
    //创建默认角色
    public void CreateDefHero()
    {
        // hero must already exist. The new hero is created right after the old one is destroyed,
        // and the camera re-reads it through getHero, so getHero must run after the assignment.
        Destroy(hero.gameObject);
        curCharacter = 1;
        hero = ActorUtil.CreateHero(curCharacter);
        hero.GameReset();
        ComUtil.LoadInstance<GameObject>("Effects/smoke02");        
		mainCamera.getHero();
        Debug.Log(curCharacter);
    }
    //创建右边角色
    public void CreateRightHero()
    {
        Destroy(hero.gameObject);
        // Cycles the characters upward through 1 to 5: 5 wraps to 1, and any value above 5 also
        // becomes 1.
        if (curCharacter >= 5)
        {
            curCharacter = 1;
        }
        else
        {
            curCharacter = curCharacter + 1;
        }
        hero = ActorUtil.CreateHero(curCharacter);
        hero.GameReset();
        ComUtil.LoadInstance<GameObject>("Effects/smoke02");
		
		mainCamera.getHero();
        Debug.Log(curCharacter);


    }

    //创建左边角色
    public void CreateLeftHero()
    {
        Destroy(hero.gameObject);
        // Cycles downward: 1 wraps to 5, and any value of 1 or less becomes 5.
        if (curCharacter <= 1)
        {
            curCharacter = 5;
        }
        else
        {
            curCharacter = curCharacter - 1;
        }
        hero = ActorUtil.CreateHero(curCharacter);
        hero.GameReset();
        ComUtil.LoadInstance<GameObject>("Effects/smoke02");
        mainCamera.getHero();
        Debug.Log(curCharacter);


    }

    public void GameReset()
    {
        // Order matters: the time scale, info data and blocks reset before the hero and the
        // camera, and the camera's reset re-reads the hero.
        ResetTimeScale();

        GameInfoData.instance.GameReset();
        BlockCtrl.instance.GameReset();


        hero.GameReset();
        mainCamera.GameReset();

        WindowMgr.instance.Show("PanelGameMenu");
		
		GameLogic.Instance.QueueEventNow((uint)eGameEvent.GameReset);
        // Back at the menu (also the end of the load): the missions panel takes up the saved mission.
        GameLogic.Instance.QueueEventNow(CommDef.EVENT_LOGIC_CHANGE_SCENE);
        // gameRest is true while at the menu or during a relive, and false while a run is active.
        gameRest = true;
    }

    /// <summary>
    /// Hides the menu, shows the in-game panel and starts the play timer before the hero and then
    /// the blocks start moving.
    /// </summary>
    public void GameStart()
    {
        WindowMgr.instance.Hide("PanelGameMenu");


        WindowMgr.instance.Show("PanelGameInfo");

        GameProfiller.Instance.StartGameTime();
        
        hero.GameStart();
        BlockCtrl.instance.GameStart();
       
        GameLogic.Instance.QueueEventNow((uint)eGameEvent.GameStart);
        gameRest = false;
        WapsUnitySDK.bannerAdShowAction();
    }

    public void GamePause(bool isPause)
    {
        GameProfiller.Instance.PauseGameTime(isPause);
       
        // hero can still be null during the staged load, so a pause may arrive before it exists.
        if (null != hero)
        {
            hero.GamePause(isPause);
        }
        BlockCtrl.instance.GamePause(isPause);
    }

    public void GameDie(EReduceHPReason res)
    {
        // The play timer stops before the info data, hero and blocks are told of the death.
        GameProfiller.Instance.PauseGameTime(true);

        GameInfoData.instance.GameDie();
        hero.GameDie(res);
        BlockCtrl.instance.GameDie(res);
    }

    public void GameRelive()
    {
        gameRest = true;
        
        GameProfiller.Instance.PauseGameTime(false);
        var relivePoints = BlockCtrl.instance.blockCur.GetRelivePos();
        // When the current block has no relive points, the run restarts in place with a full reset
        // and start of the blocks, hero and camera instead of a relive.
        if (relivePoints == null || relivePoints.Length == 0)
        {
            Log.LogPrint("GameCtrl::GameRelive->not found relive pos! block name=" + 
                BlockCtrl.instance.blockCur.name);

            GameInfoData.instance.GameRelive();
            BlockCtrl.instance.GameReset();

            hero.GameReset();
            mainCamera.GameReset();

            hero.GameStart();
            BlockCtrl.instance.GameStart();

            gameRest = false;
            return;
        }

        var heroPos = hero.CachedTransform.position;
        var curTriggerBlock = BlockCtrl.instance.blockCur;
        var reliveHeroPos = heroPos;

        var minDis = float.MaxValue;

        // Keeps the relive point nearest the hero by DistancePow. Because the test is a strict <,
        // the first of several equal points wins, and the hero's own position is used only if no
        // point beats float.MaxValue.
        for (int i = 0, icnt = relivePoints.Length; i < icnt; i++)
        {
            var curDis = MathUtilLite.DistancePow(heroPos, relivePoints[i].CachedTransform.position);
            if(curDis<minDis)
            {
                minDis = curDis;
                reliveHeroPos = relivePoints[i].CachedTransform.position;
            }
            
        }

        GameInfoData.instance.GameRelive();
        hero.GameRelive(reliveHeroPos);
        BlockCtrl.instance.GameRelive(reliveHeroPos);
        mainCamera.GameRelive();
        
        gameRest = false;

    }

    public void GameOver()
    {
        // Ends the blocks first, then the hero.
        BlockCtrl.instance.GameOver();
        hero.GameOver();
    }
}
