using UnityEngine;

/// <summary>
/// Hero state for straight ground running along the direction left by the previous route.
/// </summary>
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

       // Running keeps the exit direction of the route, snapped by ApproximateDir.
       m_hero.m_adjustDir = MathUtilLite.ApproximateDir(m_hero.m_preAdjustDir);
    }

    public void OnLeave(IState nextState, object param0, object param1)
    {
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

        // Lane targets sit 4 units left or right of the centre line; an unknown lane holds the
        // current position.
        switch (m_hero.m_curLane)
        {
            case Hero.Lane.middleMain:
                m_hero.m_lateralDesiredPosition = m_hero.m_hitOutPosition+ m_hero.m_curOffsetPos;
                break;
            case Hero.Lane.leftMain:
                m_hero.m_lateralDesiredPosition = m_hero.m_hitOutPosition + m_hero.m_curOffsetPos + m_hero.m_curHorizontalLeftDir * 4;
                break;
            case Hero.Lane.rightMain:
                m_hero.m_lateralDesiredPosition = m_hero.m_hitOutPosition + m_hero.m_curOffsetPos + m_hero.m_curHorizontalRightDir * 4;
                break;
            default:
                m_hero.m_lateralDesiredPosition = curPos;
                break;
        }

        // Once the hero passes the stored route end along its heading, the end point follows the
        // current centre line.
        if(Vector3.Dot( curPos - m_hero.m_routeEndPosition, m_hero.m_preAdjustDir) >0)
        {
            m_hero.m_routeEndPosition = m_hero.m_hitOutPosition + m_hero.m_curOffsetPos;
        }


        // calculate new position
        float speed = GameInfoData.instance.m_lateralMaxVelocity * GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        Vector3 newPosition = MathUtilLite.TryToMoveToPosWithSpeed(m_hero.m_lateralDesiredPosition, curPos,1f, speed);
        Vector3 adjust = newPosition - curPos;
        float timeForward = GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        // Forward motion is the heading times move speed; the lateral move is capped by the
        // lateral max velocity.
        Vector3 offset = m_hero.m_preAdjustDir * GameInfoData.instance.m_moveSpeed * timeForward;

        m_hero.MoveHeroByController(fDeltaTime, offset + adjust);

        m_hero.AdjustHeroDir();
        GameInfoData.instance.AccumRaceDistance(timeForward);
    }
} // class HeroStateRunning
