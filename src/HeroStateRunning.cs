/*
 * Hero state for normal running: each fixed step moves the hero forward along LastMoveDir at run
 * speed and sideways toward the current lane's target, with ground input allowing all lanes. On
 * entry it attaches for the boss QTE event and snaps MoveCurDir to an approximate direction of
 * LastMoveDir, which the routing state sets when it leaves.
 */
using UnityEngine;

public class HeroStateRunning : IEventListener, IState
{
	private Hero m_hero;
    public HeroStateRunning(Hero hero)
    {
        m_hero = hero;
    }

    public int GetListenerPriority(uint iEventId)
    {
        return 0;
    }

    public bool HandleEvent(uint iEventId, object param, object context)
    {
        switch (iEventId)
        {
            case (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE:
                Log.LogError("HeroStateRunning.HandleEvent: HERO_ENTER_BOSS_QTE");
                break;
        }
        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.HeroStateID.run;
    }

    public void OnEnter(StateMachine machine, IState prevState, object prevParam, object curParam)
    {
        Log.LogError("HeroStateRunning.OnEnter: from " + prevState);
        GameLogic.Instance.AttachListener(this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE);

       m_hero.MoveCurDir = MathUtilLite.ApproximateDir(m_hero.LastMoveDir);
    }

    public void OnLeave(IState nextState, object param0, object param1)
    {
        // Detach only happens while a GameLogic instance still exists.
        if (GameLogic.HasInstance) GameLogic.Instance.DetachListener(this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE);
    }

    public void OnUpdate()
    {
        m_hero.HandleInputForGround(InputCtrl.GetCurrentInput(), (int)Hero.Lane.all);
    }

    public void OnFixedUpdate()
    {
        HandleMovements(Time.fixedDeltaTime);
    }

    public void OnLateUpdate()
    {

    }

    private void HandleMovements(float fDeltaTime)
    {
        Vector3 curPos = m_hero.transform.position;

        switch (m_hero.curLane)
        {
            case Hero.Lane.middleMain:
                // Lane targets lie on the line through PickUpPos plus CenterMoveCur, 4 units left
                // or right for side lanes; any other lane value targets the current position,
                // giving no sideways move.
                m_hero.LaneTargetPos = m_hero.PickUpPos+ m_hero.CenterMoveCur;
                break;
            case Hero.Lane.leftMain:
                m_hero.LaneTargetPos = m_hero.PickUpPos + m_hero.CenterMoveCur + m_hero.MoveCurLeft * 4;
                break;
            case Hero.Lane.rightMain:
                m_hero.LaneTargetPos = m_hero.PickUpPos + m_hero.CenterMoveCur + m_hero.MoveCurRight * 4;
                break;
            default:
                m_hero.LaneTargetPos = curPos;
                break;
        }

        // Once the hero has passed pickUpDoorWorldPos along the move direction (positive dot
        // product), that point is moved to the current centre-lane point.
        if(Vector3.Dot( curPos - m_hero.pickUpDoorWorldPos, m_hero.LastMoveDir) >0)
        {
            m_hero.pickUpDoorWorldPos = m_hero.PickUpPos + m_hero.CenterMoveCur;
        }


        // calculate new position
        float speed = GameInfoData.instance.LaneChangeSpeed * GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        Vector3 newPosition = MathUtilLite.TryToMoveToPosWithSpeed(m_hero.LaneTargetPos, curPos,1f, speed);
        Vector3 adjust = newPosition - curPos;
        float timeForward = GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        // Forward motion and lane correction are summed into one controller move per step.
        Vector3 offset = m_hero.LastMoveDir * GameInfoData.instance.RunSpeed * timeForward;

        m_hero.MoveHeroByController(fDeltaTime, offset + adjust);

        m_hero.AdjustHeroDir();
        GameInfoData.instance.AccumRaceDistance(timeForward);
    }
} // class HeroStateRunning
