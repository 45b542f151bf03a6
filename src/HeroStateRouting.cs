/*
 * Hero state that carries the hero along a spline route given by a RouteEnterDoor, then switches
 * back to running at its end. OnEnter takes the door from prevParam and a start distance from
 * curParam or the door's x offset, and precomputes the route's end position and direction on the
 * hero. Each fixed step advances the distance by run speed, samples the spline at the old and new
 * progress, and moves the hero by that offset plus a lane correction. OnLeave copies the
 * precomputed end values to the hero so running continues from them.
 */
using UnityEngine;

public class HeroStateRouting : IEventListener, IState
{
    private Hero m_hero;
    public float m_distance;
    private float m_routeProgress;
    public RouteEnterDoor m_routeDoor;
    private Vector3 m_splineCurPos = Vector3.zero;
    private Vector3 m_splinePrePos = Vector3.zero;

    public HeroStateRouting(Hero hero)
    {
        m_hero = hero;
    }

    public int GetListenerPriority(uint iEventId)
    {
        return 0;
    }

    public bool HandleEvent(uint iEventId, object param, object context)
    {
        // Events arriving while another hero state is current are ignored.
        if (m_hero.GetCurState() != this)
        {
            return false;
        }
        switch (iEventId)
        {
            case (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE:
                Log.LogError("HeroStateRouting.HandleEvent: HERO_ENTER_BOSS_QTE");
                break;
        }
        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.HeroStateID.routing;
    }

    public void OnEnter(StateMachine machine, IState prevState, object prevParam, object curParam)
    {
        Log.LogError("HeroStateRouting.OnEnter: prevState: " + prevState);

        m_routeDoor = prevParam as RouteEnterDoor;
        // Without a door or its route points the route can't be sampled, so the hero falls back to
        // running at once and no listener is attached.
        if (m_routeDoor == null || m_routeDoor.routePointsArray == null)
        {
            Log.LogWarning("HeroStateRouting.OnEnter: invalid door, switch back to run, door: " + m_routeDoor);
            m_hero.SwitchState((int)Hero.HeroStateID.run, null, null);
            return;
        }
        m_distance = m_routeDoor.routeXOffset;
        if (curParam != null)
        {
            // curParam, when given, must be a boxed float; it overrides the door's offset as the
            // starting distance.
            m_distance = (float)curParam;
        }

        m_routeProgress = 0;

        CalculateRouteEndInfo();

        GameLogic.Instance.AttachListener(this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE);
    }

    public void OnLeave(IState nextState, object param0, object param1)
    {
        Log.LogError("HeroStateRouting.OnLeave: nextState: " + nextState);
        Log.LogError("HeroStateRouting.OnLeave: CurPreCalRouteEndRoadDir: " + m_hero.CurPreCalRouteEndRoadDir + " frameCount: " + Time.frameCount);
        // These precomputed end values, not the last sampled spline point, seed the next state's
        // move direction and pickup position.
        m_hero.LastMoveDir = m_hero.CurPreCalRouteEndRoadDir;
        m_hero.pickUpDoorWorldPos = m_hero.CurPreCalRouteEndPos;
        if (GameLogic.HasInstance) GameLogic.Instance.DetachListener(this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE);
    }

    public void OnUpdate()
    {
        m_hero.HandleInputForGround(InputCtrl.GetCurrentInput(), m_routeDoor.laneMask);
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
        float timeForward = GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        float newRouteDistanceBase = timeForward * GameInfoData.instance.RunSpeed;

        // Progress is distance times the inverse route length; e.g. distance 5 on a 20-unit route
        // gives 0.25.
        float prevProgress = m_distance * m_routeDoor.InvRouteLength;

        m_distance += newRouteDistanceBase;
        // Clamped so the last step lands exactly on the route end, which then triggers the switch
        // to running below.
        if (m_distance > m_routeDoor.RouteLength)
        {
            m_distance = m_routeDoor.RouteLength;
        }

        m_routeProgress = m_distance * m_routeDoor.InvRouteLength;

        CalCurDirAndPos(prevProgress, m_routeProgress, fDeltaTime);

        GameInfoData.instance.AccumRaceDistance(timeForward);

        if (m_distance >= m_routeDoor.RouteLength)
        {
            m_hero.SwitchState((int)Hero.HeroStateID.run, null, null);
        }
    }

    private void CalCurDirAndPos(float prevProgress, float progress, float fSeconds)
    {
        progress = Mathf.Clamp01(progress);
        m_splinePrePos = MathUtilLite.Interp(m_routeDoor.routePointsArray, prevProgress);
        m_splineCurPos = MathUtilLite.Interp(m_routeDoor.routePointsArray, progress);
        // Direction comes from a point 0.001 of progress behind the current one; at the very start
        // the previous MoveCurDir is kept.
        if (progress > 0.001f)
        {
            Vector3 lastPos = MathUtilLite.Interp(m_routeDoor.routePointsArray, progress - 0.001f);
            m_hero.MoveCurDir = m_splineCurPos - lastPos;
            m_hero.LastMoveDir = m_hero.MoveCurDir;
        }
        Vector3 offset = m_splineCurPos - m_splinePrePos;

        float speed = GameInfoData.instance.LaneChangeSpeed * GameCtrl.Instance.FixByTimeScale(fSeconds);
        Vector3 basePosition = m_hero.transform.position;
        Vector3 desiredPosition = m_hero.LaneTargetPos;
        desiredPosition.y = basePosition.y;
        // Lane correction heads toward LaneTargetPos at the time-scaled LaneChangeSpeed, keeping
        // the hero's current height.
        Vector3 newPosition = MathUtilLite.TryToMoveToPosWithSpeed(desiredPosition, basePosition, 1f, speed);
        Vector3 adjust = newPosition - basePosition;
        m_hero.MoveHeroByController(fSeconds, adjust + offset);
        m_hero.AdjustHeroDir();
        m_hero.pickUpDoorWorldPos = m_splineCurPos;

        // The target for the next step is set after moving, so lane changes take effect one fixed
        // step later; side lanes sit 4 units left or right of the spline point.
        switch (m_hero.curLane)
        {
            case Hero.Lane.middleMain:
                m_hero.LaneTargetPos = m_splineCurPos;
                break;
            case Hero.Lane.leftMain:
                m_hero.LaneTargetPos = m_splineCurPos + m_hero.MoveCurLeft * 4;
                break;
            case Hero.Lane.rightMain:
                m_hero.LaneTargetPos = m_splineCurPos + m_hero.MoveCurRight * 4;
                break;
        }

    }

    private void AdjustCurLane()
    {
        // Falls back to the middle lane when the door's lane mask excludes the current lane.
        if ((m_routeDoor.laneMask & (int)m_hero.curLane) == 0)
        {
            m_hero.curLane = Hero.Lane.middleMain;
        }
    }

    public void CalculateRouteEndInfo()
    {
        m_hero.CurPreCalRouteEndPos = MathUtilLite.Interp(m_routeDoor.routePointsArray, 1f);
        // End direction runs from the 0.99 point to the end point and is passed through
        // ApproximateDir.
        Vector3 routeEndNextPosition = MathUtilLite.Interp(m_routeDoor.routePointsArray, 0.99f);
        m_hero.CurPreCalRouteEndRoadDir = MathUtilLite.ApproximateDir(m_hero.CurPreCalRouteEndPos - routeEndNextPosition);
    }
}
