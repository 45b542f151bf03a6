/*
 * Carries the hero along a RouteEnterDoor's spline with the jump animation and a variable route
 * speed. OnEnter validates the door, starts at routeXOffset with the door's velocity and
 * precomputes the route end. Each fixed step changes the speed using the route's vertical
 * direction, advances the distance, moves the hero by the route delta plus a lane correction, and
 * retargets the lane around the new route point. On reaching RouteLength the hero switches to
 * Running, and OnLeave passes on the precomputed end direction and position and clears block
 * actors.
 */
using UnityEngine;

public class HeroStateNoGravityRouting : IEventListener, IState
{
    Hero hero;
    /// <summary>
    /// Distance along the route, clamped to RouteLength. Progress is this distance times
    /// InvRouteLength.
    /// </summary>
    float curDistance;

    float curProgress;
    public RouteEnterDoor destRouteEnterDoor;
    /// <summary>
    /// Current speed along the route. It is seeded from the door's velocity and floored at
    /// fVelocityPlus each step.
    /// </summary>
    float routeSpeed;
    Vector3 prevPos = Vector3.zero;
    Vector3 curPos = Vector3.zero;
    public HeroStateNoGravityRouting( Hero owner )
    {
        hero = owner;
    }

    public int GetListenerPriority( uint _eventId )
    {
        return 0;
    }

    public bool HandleEvent( uint _eventId, object aruments, object param )
    {
        // Events reaching this listener while the hero is in another state are ignored.
        if ( hero.GetCurState() != this )
        {
            return false;
        }

        // common
        switch ( _eventId )
        {
            case (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE:
                Log.LogPrint( "HeroStateRouting.HandleEvent: HERO_ENTER_BOSS_QTE" );
                break;
        }

        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.State.NoGravityRouting;
    }

    public void OnEnter( StateMachine _fsm, IState _fromState, object param1, object param2 )
    {
        Log.LogPrint( "HeroStateRouting.OnEnter: prevState: " + _fromState );
        // A missing door or route makes the hero fall back to Running before any speed or listener
        // is set up.
        destRouteEnterDoor = ( param1 as RouteEnterDoor );
        //out of route
        if ( destRouteEnterDoor == null || destRouteEnterDoor.routePointsArray == null )
        {
            Log.LogError( "HeroStateRouting.OnEnter: invalid door, switch back to run, door: " + destRouteEnterDoor );
            hero.SwitchState((int)Hero.State.Running, null, null);
            return;
        }
        // Unlike the fly route, the start distance always comes from routeXOffset. param2 is not
        // read.
        curDistance = destRouteEnterDoor.routeXOffset;

        curProgress = 0.0f;
        routeSpeed = destRouteEnterDoor.velocity;

        CalculateRouteEndInfo();

        hero.anictrl.Jump();

        GameLogic.Instance.AttachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
    }

    public void OnLeave( IState _toState, object param1, object param2 )
    {
        Log.LogPrint( "HeroStateRouting.OnLeave: nextState: " + _toState );
        Log.LogPrint( "HeroStateRouting.OnLeave: CurPreCalRouteEndRoadDir: " + hero.CurPreCalRouteEndRoadDir + " frameCount: " + Time.frameCount );
        // The next state inherits the route's approximate end direction and end point, not the
        // last per-tick chord.
        hero.LastMoveDir = hero.CurPreCalRouteEndRoadDir;
        hero.pickUpDoorWorldPos = hero.CurPreCalRouteEndPos;

        // Actors in the current block are cleared around the hero's exit position with a distance
        // argument of 2000.
        BlockCtrl.instance.CleanJRActorByDistanceFly(BlockCtrl.instance.blockCur, hero.transform.position, 2000);

        if ( GameLogic.HasInstance )
        {
            GameLogic.Instance.DetachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
        }
    }

    public void OnUpdate()
    {
        // The door's laneMask limits input through the no-gravity jump handler.
        hero.HandleInputForNoGravityJump( InputCtrl.GetCurrentInput(), destRouteEnterDoor.laneMask );
    }

    public void OnFixedUpdate()
    {
        HandleMovements( Time.fixedDeltaTime );
    }

    public void OnLateUpdate()
    {

    }

    void HandleMovements( float _deltaTime )
    {
        // no scale for hero itself
        float timeForward = GameCtrl.Instance.FixByTimeScale( _deltaTime );

        // Progress before advancing is kept so the route delta can be measured between the two
        // points.
        float prevProgress = (curDistance) * (destRouteEnterDoor.InvRouteLength);

        // The dot of LastMoveDir with UpDir is subtracted every tick, not scaled by time, so speed
        // falls while the route climbs and rises while it descends.
        float displacementCos = Vector3.Dot( hero.LastMoveDir, MathUtilLite.UpDir );
        routeSpeed = routeSpeed - displacementCos;
        // Example: with routeSpeed 20 and a dot of 0.5, speed becomes 19.5. If fVelocityPlus is
        // 19.8, it is raised to 19.8.
        if ( routeSpeed < destRouteEnterDoor.fVelocityPlus )
            routeSpeed = destRouteEnterDoor.fVelocityPlus;

        float displacementDelta = timeForward * routeSpeed;

        curDistance += displacementDelta;
        // The distance is clamped so progress never passes 1.0. The switch below fires on the step
        // that reaches the end.
        if ( curDistance > destRouteEnterDoor.RouteLength )
            curDistance = destRouteEnterDoor.RouteLength;

        curProgress = curDistance * destRouteEnterDoor.InvRouteLength;
        CalCurDirAndPos( prevProgress, curProgress, _deltaTime );
        GameInfoData.instance.AccumRaceDistance( timeForward );

        if ( curDistance >= destRouteEnterDoor.RouteLength )
        {
            hero.SwitchState((int)Hero.State.Running, null, null);
        }
    }

    private void CalCurDirAndPos( float prevProgress, float progress, float _deltaTime )
    {
        // Only current progress needs clamping, since prevProgress comes from a distance that was
        // already clamped.
        progress = Mathf.Clamp01( progress );
        prevPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, prevProgress );
        curPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, progress );

        // if offset is not too small
        if ( progress > 0.001f )
        {
            Vector3 lastPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, progress - 0.001f );
            hero.MoveCurDir = curPos - lastPos;
            hero.LastMoveDir = hero.MoveCurDir;
        }

        Vector3 deltaPosCur = curPos - prevPos;
        float speedUseForLane = GameInfoData.instance.LaneChangeSpeed * GameCtrl.Instance.FixByTimeScale( _deltaTime );
        Vector3 vHeroCurPos = hero.transform.position;
        Vector3 vTargetPos = hero.LaneTargetPos;
        // The hero's own height is kept for the lane target, so the correction is horizontal and
        // height follows the route delta.
        vTargetPos.y = vHeroCurPos.y;
        Vector3 laneAdjust = MathUtilLite.TryToMoveToPosWithSpeed(vTargetPos, vHeroCurPos, 1.0f, speedUseForLane) - vHeroCurPos;

        hero.MoveHeroJumpByController(_deltaTime, laneAdjust + deltaPosCur );

        // Only the horizontal facing is adjusted here, and pickUpDoorWorldPos then follows the
        // route point.
        hero.AdjustHeroDirXZ();
        hero.pickUpDoorWorldPos = curPos;

        // The lane target is rebuilt after the move around the new route point, for use on the
        // next step.
        switch (hero.curLane)
        {
            case Hero.Lane.middleMain:
                hero.LaneTargetPos = curPos;
                break;
            case Hero.Lane.leftMain:
                hero.LaneTargetPos = curPos + hero.MoveCurLeft * 4;
                break;
            case Hero.Lane.rightMain:
                hero.LaneTargetPos = curPos + hero.MoveCurRight * 4;
                break;
        }
    }

    /// <summary>
    /// transfer to route end information to then frame use
    /// </summary>
    public void CalculateRouteEndInfo()
    {
        // End position at progress 1.0, and end direction from the 0.99 to 1.0 chord through
        // ApproximateDir. Both are stored on the hero for OnLeave.
        hero.CurPreCalRouteEndPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, 1.0f );
        Vector3 offsetPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, 0.99f );
        hero.CurPreCalRouteEndRoadDir = MathUtilLite.ApproximateDir( hero.CurPreCalRouteEndPos - offsetPos );
    }


}
