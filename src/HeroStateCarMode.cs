/*
 * Drives the hero while it is in car mode. OnEnter snaps the hero to the nearest of three lanes,
 * subscribes to the boss-QTE event, attaches a smoke effect, starts the car effect and refills the
 * car duration, and OnLeave undoes these steps. Each fixed step, HandleMovements picks the target
 * point of the current lane and moves the hero forward along LastMoveDir at RunSpeed, adding a
 * sideways correction scaled by device tilt, then spends car duration. CheckLine is the shared
 * lane snapper; it runs on enter, on leave, and whenever DecHeroCarDuration returns true.
 */
using System;
using System.Linq;
using UnityEngine;

public class HeroStateCarMode : IEventListener, IState
{
    Hero hero;
    public HeroStateCarMode( Hero _owner )
    {
        hero = _owner;
    }

    public int GetListenerPriority( uint _eventId )
    {
        return 0;
    }

    /// <summary>
    /// Only logs the boss-QTE event and returns false for every id, so this state never claims an
    /// event.
    /// </summary>
    public bool HandleEvent( uint _eventId, object aruments, object param )
    {
        // common
        switch ( _eventId )
        {
            case (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE:
                Log.LogPrint( "HeroStateFlying.HandleEvent: HERO_ENTER_BOSS_QTE" );
                break;
        }

        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.State.CarMode;
    }

    public void OnEnter( StateMachine _fsm, IState _fromState, object param1, object param2 )
    {
        // The lane is resolved first so the first HandleMovements steers toward the lane nearest
        // the hero's actual position rather than a curLane left over from the previous state.
        CheckLine();

        GameLogic.Instance.AttachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
        GameObject obj = ComUtil.LoadInstance<GameObject>( "Effects/smoke01" );
        ComUtil.AddGameObjectTo(obj.transform, hero.transform);

        // MoveCurDir is rebuilt from LastMoveDir so steering in this state starts from the
        // direction the hero was already travelling.
        hero.MoveCurDir = MathUtilLite.ApproximateDir(hero.LastMoveDir);
        hero.PlayCarEffect();
        // Each entry passes 12 to ReplenishHeroCarDuration. ResetCarDuration in OnLeave clears
        // whatever is left.
        GameInfoData.instance.ReplenishHeroCarDuration( 12f );
        Debug.Log("carMode OnEnter");
    }

    public void OnLeave( IState _toState, object param1, object param2 )
    {
        // Clears actors in the current block, using the hero position and a distance argument of
        // 2000, before the exit smoke is spawned.
        BlockCtrl.instance.CleanJRActorByDistanceFly(BlockCtrl.instance.blockCur, GameCtrl.Instance.hero.transform.position, 2000);

        GameObject obj = ComUtil.LoadInstance<GameObject>("Effects/smoke01");
        ComUtil.AddGameObjectTo(obj.transform, hero.transform);

        // The HasInstance guard keeps OnLeave from touching GameLogic when no instance exists.
        if ( GameLogic.HasInstance )
        {
            GameLogic.Instance.DetachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
        }
        // The lane is snapped again on exit, so the next state inherits the lane nearest the hero.
        CheckLine();
        GameInfoData.instance.ResetCarDuration();
        hero.EndCarEffect();

        Debug.Log("carMode over");
    }

    public void OnUpdate()
    {
        // Input goes through the fly handler, with the global powerUpAllSwitch passed where the
        // routing state passes a lane mask.
        hero.HandleInputForFly( InputCtrl.GetCurrentInput(), Hero.powerUpAllSwitch );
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
        Vector3 vHeroCurPos = hero.transform.position;

        // A curLane outside the three main lanes leaves LaneTargetPos as it was on the previous
        // step.
        switch ( hero.curLane )
        {
            case Hero.Lane.middleMain:
                hero.LaneTargetPos = hero.PickUpPos + hero.CenterMoveCur;
                break;
            case Hero.Lane.leftMain:
                hero.LaneTargetPos = hero.PickUpPos + hero.CenterMoveCur + hero.MoveCurLeft * 4;
                break;
            case Hero.Lane.rightMain:
                hero.LaneTargetPos = hero.PickUpPos + hero.CenterMoveCur + hero.MoveCurRight * 4;
                break;
            default:
                break;
        }

        // A positive dot product means the hero is ahead of the door along LastMoveDir. For
        // example, with LastMoveDir (0,0,1), a door at z=10 and the hero at z=11, the dot is 1, so
        // the door point moves up to the current centre line.
        if ( Vector3.Dot( vHeroCurPos - hero.pickUpDoorWorldPos, hero.LastMoveDir ) > 0.0f )
        {
            hero.pickUpDoorWorldPos = hero.PickUpPos + hero.CenterMoveCur;
        }

        float speedUseForLane = GameInfoData.instance.FlyLaneChangeSpeed * GameCtrl.Instance.FixByTimeScale( _deltaTime );
        // Lane speed scales with the absolute sideways tilt of the device. An acceleration.x of
        // -0.5 halves it, and a flat device gives no sideways correction.
        speedUseForLane *= Mathf.Abs( Input.acceleration.x );
        // The target position returned by TryToMoveToPosWithSpeed, minus the current position,
        // gives this step's sideways move vector.
        Vector3 laneAdjust = MathUtilLite.TryToMoveToPosWithSpeed( hero.LaneTargetPos, vHeroCurPos, 1.0f, speedUseForLane ) - vHeroCurPos;

        float timeForward = GameCtrl.Instance.FixByTimeScale( _deltaTime );
        Vector3 vDisplacementUse = hero.LastMoveDir * GameInfoData.instance.RunSpeed * timeForward;

        hero.MoveHeroCarModeByController( _deltaTime, vDisplacementUse + laneAdjust );
        hero.AdjustHeroDir();
        GameInfoData.instance.AccumRaceDistance( timeForward );

        // When DecHeroCarDuration returns true, curLane is re-snapped to the lane nearest the
        // hero.
        if ( GameInfoData.instance.DecHeroCarDuration( timeForward ) )
        {
            CheckLine();
        }
    }

    void CheckLine()
    {
        Vector3 vHeroCurPos = hero.transform.position;

        Vector3 middlePos = hero.PickUpPos + hero.CenterMoveCur;
        Vector3 leftPos = hero.PickUpPos + hero.CenterMoveCur + hero.MoveCurLeft * 4;
        Vector3 rightPos = hero.PickUpPos + hero.CenterMoveCur + hero.MoveCurRight * 4;

        float dist1 = MathUtilLite.DistancePow( vHeroCurPos, middlePos );
        float dist2 = MathUtilLite.DistancePow( vHeroCurPos, leftPos );
        float dist3 = MathUtilLite.DistancePow( vHeroCurPos, rightPos );

        // The min is taken over squared distances from DistancePow, which is enough to rank the
        // three lanes.
        float min = Mathf.Min( new float[3] { dist1, dist2, dist3 } );

        // The checks run in sequence, so on a tie the later lane wins: right beats left, and left
        // beats middle. A hero exactly halfway between the middle and left points ends up in
        // leftMain.
        if ( dist1.Equals( min ) )
            hero.curLane = Hero.Lane.middleMain;
        if ( dist2.Equals( min ) )
            hero.curLane = Hero.Lane.leftMain;
        if ( dist3.Equals( min ) )
            hero.curLane = Hero.Lane.rightMain;
    }

}
