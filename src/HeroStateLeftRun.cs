/*
 * Drives the hero in the left-run state: forward along LastMoveDir at normal RunSpeed, plus a
 * sideways correction toward the current lane's point, applied through MoveHeroByController.
 * OnEnter subscribes to the boss-QTE event and rebuilds MoveCurDir from LastMoveDir. OnLeave only
 * unsubscribes. This state has no duration or lane snapping, and it plays no animation change.
 */
using System.Linq;
using UnityEngine;

public class HeroStateLeftRun : IEventListener, IState
{
    Hero hero;
    public HeroStateLeftRun( Hero _owner )
    {
        hero = _owner;
    }

    public int GetListenerPriority( uint _eventId )
    {
        return 0;
    }

    /// <summary>
    /// Only logs the boss-QTE event and returns false for every id.
    /// </summary>
    public bool HandleEvent( uint _eventId, object aruments, object param )
    {
        // common
        switch ( _eventId )
        {
            case (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE:
                Log.LogPrint( "HeroStateRunning.HandleEvent: HERO_ENTER_BOSS_QTE" );
                break;
        }

        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.State.LeftRun;
    }

    public void OnEnter( StateMachine _fsm, IState _fromState, object param1, object param2 )
    {
        Debug.Log(" OnEnter");

        Log.LogPrint( "HeroStateRunning.OnEnter: from " + _fromState );

        GameLogic.Instance.AttachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );

        // Steering starts from the direction the hero was already travelling, taken from
        // LastMoveDir through ApproximateDir.
        hero.MoveCurDir = MathUtilLite.ApproximateDir(hero.LastMoveDir);

    }

    public void OnLeave( IState _toState, object param1, object param2 )
    {
        // The guard avoids accessing GameLogic when no instance exists during leave.
        if ( GameLogic.HasInstance )
        {
            GameLogic.Instance.DetachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );

        }
    }

    public void OnUpdate()
    {
        // Input is routed to the left-run handler with the global powerUpAllSwitch.
        hero.HandleInputForLeftRun( InputCtrl.GetCurrentInput(), Hero.powerUpAllSwitch);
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
                // For an unknown lane the target is the hero's own position, so the sideways
                // correction is zero.
                hero.LaneTargetPos = vHeroCurPos;
                break;
        }

        // When the hero is past pickUpDoorWorldPos along LastMoveDir (positive dot), the door
        // point moves up to the current centre line.
        if ( Vector3.Dot( vHeroCurPos - hero.pickUpDoorWorldPos, hero.LastMoveDir ) > 0.0f )
        {
            hero.pickUpDoorWorldPos = hero.PickUpPos + hero.CenterMoveCur;
        }

        // Lane speed is LaneChangeSpeed times the scaled step, with no tilt factor.
        float speedUseForLane = GameInfoData.instance.LaneChangeSpeed * GameCtrl.Instance.FixByTimeScale( _deltaTime );
        // The position returned by TryToMoveToPosWithSpeed, minus the current position, is this
        // step's sideways move.
        Vector3 laneAdjust = MathUtilLite.TryToMoveToPosWithSpeed( hero.LaneTargetPos, vHeroCurPos, 1.0f, speedUseForLane ) - vHeroCurPos;

        float timeForward = GameCtrl.Instance.FixByTimeScale( _deltaTime );
        // Forward step at normal run speed. With RunSpeed 10 and a timeForward of 0.02, the step
        // is 0.2 along LastMoveDir.
        Vector3 vDisplacementUse = hero.LastMoveDir * GameInfoData.instance.RunSpeed * timeForward;

        hero.MoveHeroByController( _deltaTime, vDisplacementUse + laneAdjust );
        hero.AdjustHeroDir();
        // Race distance is accumulated with the scaled time, matching the forward step.
        GameInfoData.instance.AccumRaceDistance( timeForward );
    }
}
