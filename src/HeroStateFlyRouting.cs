/*
 * Moves the hero along a spline route given by a RouteEnterDoor. The route is tracked by distance,
 * so the hero is placed by interpolating routePointsArray at distance times InvRouteLength, not by
 * free physics. OnEnter validates the door, sets the starting distance and precomputes the route
 * end position and direction. Each fixed step advances the distance by RunSpeed, moves the hero by
 * the route delta plus a tilt-scaled lane correction, and retargets the lane around the new route
 * point. When the distance reaches RouteLength the hero switches to FlyRunning, and OnLeave hands
 * the precomputed end direction and position to the next state.
 */
using System;
using System.Linq;
using UnityEngine;

public class HeroStateFlyRouting : IEventListener, IState
{
    Hero hero;
    /// <summary>
    /// Distance travelled along the route, in route length units. It is clamped to RouteLength.
    /// </summary>
    public float curDistance;

    float curProgress;
    /// <summary>
    /// Assigned from param1 in OnEnter. OnUpdate and the movement code read it on every tick.
    /// </summary>
    public RouteEnterDoor destRouteEnterDoor;
    /// <summary>
    /// curPos is the route point for the current progress and prevPos the one for the previous
    /// step. Their difference is the route's movement this step.
    /// </summary>
    Vector3 curPos = Vector3.zero;
    Vector3 prevPos = Vector3.zero;
    public HeroStateFlyRouting( Hero owner )
    {
        hero = owner;
    }

    public int GetListenerPriority( uint _eventId )
    {
        return 0;
    }

    public bool HandleEvent( uint _eventId, object aruments, object param )
    {
        // Events are ignored unless the hero is currently in this state.
        if ( hero.GetCurState() != this )
        {
            return false;
        }

        // common
        switch ( _eventId )
        {
            case (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE:
                Log.LogPrint( "HeroStateFlyRouting.HandleEvent: HERO_ENTER_BOSS_QTE" );
                break;
        }

        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.State.FlyRouting;
    }

    public void OnEnter( StateMachine _fsm, IState _fromState, object param1, object param2 )
    {
        Log.LogPrint( "HeroStateFlyRouting.OnEnter: prevState: " + _fromState );
        // param1 must be a RouteEnterDoor. With anything else, or a door without route points, the
        // hero falls back to Running and no listener is attached.
        destRouteEnterDoor = ( param1 as RouteEnterDoor );
        //out of route
        if ( destRouteEnterDoor == null || destRouteEnterDoor.routePointsArray == null )
        {
            Log.LogError( "HeroStateFlyRouting.OnEnter: invalid door, switch back to run, door: " + destRouteEnterDoor );
            hero.SwitchState((int)Hero.State.Running, null, null);
            return;
        }
        curDistance = destRouteEnterDoor.routeXOffset;
        // A non-null param2 overrides the door's routeXOffset as the start distance. It must be a
        // boxed float, or the unboxing cast throws.
        if ( param2 != null )
        {
            curDistance = (float)param2;
        }

        curProgress = 0.0f;

        // The end position and direction are computed once here and reused by OnLeave.
        CalculateRouteEndInfo();

        GameLogic.Instance.AttachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
    }

    public void OnLeave( IState _toState, object param1, object param2 )
    {
        Log.LogPrint( "HeroStateFlyRouting.OnLeave: nextState: " + _toState );
        Log.LogPrint( "HeroStateFlyRouting.OnLeave: CurPreCalRouteEndRoadDir: " + hero.CurPreCalRouteEndRoadDir + " frameCount: " + Time.frameCount );
        // The next state continues along the route's approximate end direction from the route end
        // point, instead of from the last per-tick direction.
        hero.LastMoveDir = hero.CurPreCalRouteEndRoadDir;
        hero.pickUpDoorWorldPos = hero.CurPreCalRouteEndPos;

        if ( GameLogic.HasInstance )
        {
            GameLogic.Instance.DetachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
        }
        // CheckLine runs after curPos holds the final route point, so lanes are measured around
        // the route end.
        CheckLine();
    }

    public void OnUpdate()
    {
        // The door's laneMask is passed to the fly input handler in place of the global switch.
        hero.HandleInputForFly( InputCtrl.GetCurrentInput(), destRouteEnterDoor.laneMask );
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

        float displacementDelta = timeForward * GameInfoData.instance.RunSpeed;

        // Progress before this step's advance is taken so CalCurDirAndPos can measure the route
        // delta between the two points.
        float prevProgress = (curDistance) * (destRouteEnterDoor.InvRouteLength);

        curDistance += displacementDelta;
        // Example: RouteLength 100, curDistance 95 and a step of 10 gives 105, which is clamped to
        // 100. Progress becomes 1.0 and the state switches below.
        if ( curDistance > destRouteEnterDoor.RouteLength )
            curDistance = destRouteEnterDoor.RouteLength;

        curProgress = curDistance * destRouteEnterDoor.InvRouteLength;
        CalCurDirAndPos( prevProgress, curProgress, _deltaTime );
        GameInfoData.instance.AccumRaceDistance( timeForward );

        // The switch comes after the final move, so the hero has reached the route end point
        // before FlyRunning begins.
        if ( curDistance >= destRouteEnterDoor.RouteLength )
        {
            hero.SwitchState((int)Hero.State.FlyRunning, null, null);
        }
    }

    private void CalCurDirAndPos( float prevProgress, float progress, float _deltaTime )
    {
        // Only the current progress is clamped. prevProgress comes from an already clamped
        // distance.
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
        float speedUseForLane = GameInfoData.instance.FlyLaneChangeSpeed * GameCtrl.Instance.FixByTimeScale( _deltaTime );
        speedUseForLane *= Mathf.Abs( Input.acceleration.x );
        Vector3 vHeroCurPos = hero.transform.position;
        Vector3 vTargetPos = hero.LaneTargetPos;
        // The target's height is replaced with the hero's own height, so the lane correction is
        // horizontal and vertical motion comes only from the route delta.
        vTargetPos.y = vHeroCurPos.y;
        Vector3 laneAdjust = MathUtilLite.TryToMoveToPosWithSpeed(vTargetPos, vHeroCurPos, 1.0f, speedUseForLane) - vHeroCurPos;

        // The hero moves by the route's own delta plus the lane correction, which keeps the same
        // offset from the route that it had after the last correction.
        pc_Move( _deltaTime, laneAdjust + deltaPosCur );
        hero.pickUpDoorWorldPos = curPos;

        // The lane target is set after moving, around the new route point, so it is used on the
        // next tick.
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

        // The fly duration is decremented with the unscaled fixed step, while distance uses
        // timeForward. When DecHeroFlyDuration returns true, the lane is re-snapped.
        if ( GameInfoData.instance.DecHeroFlyDuration( _deltaTime ) )
        {
            CheckLine();
        }
    }

    void pc_Move( float _deltaTime, Vector3 displacement )
    {
        hero.MoveHeroFlyByController(_deltaTime, displacement );
        hero.AdjustHeroDir();
    }

    /// <summary>
    /// The lane's integer value is tested as a bit in laneMask. A lane whose bit is clear falls
    /// back to middleMain.
    /// </summary>
    void AdjustCurLane()
    {
        if ( ( destRouteEnterDoor.laneMask & (int)hero.curLane ) == 0 )
        {
            hero.curLane = Hero.Lane.middleMain;
        }
    }

    /// <summary>
    /// transfer to route end information to then frame use
    /// </summary>
    public void CalculateRouteEndInfo()
    {
        // Route end position is sampled at progress 1.0, and the end direction is taken from the
        // 0.99 to 1.0 chord through ApproximateDir.
        hero.CurPreCalRouteEndPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, 1.0f );
        Vector3 offsetPos = MathUtilLite.Interp( destRouteEnterDoor.routePointsArray, 0.99f );
        hero.CurPreCalRouteEndRoadDir = MathUtilLite.ApproximateDir( hero.CurPreCalRouteEndPos - offsetPos );
    }

    void CheckLine()
    {
        Vector3 vHeroCurPos = hero.transform.position;

        Vector3 middlePos = curPos;
        Vector3 leftPos = curPos + hero.MoveCurLeft * 4;
        Vector3 rightPos = curPos + hero.MoveCurRight * 4;

        float dist1 = MathUtilLite.DistancePow( vHeroCurPos, middlePos );
        float dist2 = MathUtilLite.DistancePow( vHeroCurPos, leftPos );
        float dist3 = MathUtilLite.DistancePow( vHeroCurPos, rightPos );

        // As in the other lane checks, the later comparisons win ties: right over left, and left
        // over middle.
        float min = Mathf.Min( new float[ 3 ] { dist1, dist2, dist3 } );

        if ( dist1.Equals( min ) )
            hero.curLane = Hero.Lane.middleMain;
        if ( dist2.Equals( min ) )
            hero.curLane = Hero.Lane.leftMain;
        if ( dist3.Equals( min ) )
            hero.curLane = Hero.Lane.rightMain;
    }

}
