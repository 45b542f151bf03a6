/*
 * Drives the hero in free flight after a fly route. OnEnter snaps to the nearest lane, subscribes
 * to the boss-QTE event, starts the fly animation, resets the current block's position and shows
 * fly items. OnLeave hides the fly items and clears actors in the current block. Each fixed step
 * moves the hero along LastMoveDir at RunSpeed, steers toward the current lane's point and spends
 * fly duration. CheckLine picks the nearest lane and is only called on enter.
 */
using System;
using System.Linq;
using UnityEngine;

public class HeroStateFlyRuning : IEventListener, IState
{
    Hero hero;
    public HeroStateFlyRuning( Hero _owner )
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
                Log.LogPrint( "HeroStateFlying.HandleEvent: HERO_ENTER_BOSS_QTE" );
                break;
        }

        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.State.FlyRunning;
    }

    public void OnEnter( StateMachine _fsm, IState _fromState, object param1, object param2 )
    {
        // Lane snapping comes first, so movement targets the lane nearest where the routing state
        // left the hero.
        CheckLine();

        GameLogic.Instance.AttachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );

        hero.MoveCurDir = MathUtilLite.ApproximateDir(hero.LastMoveDir);
        hero.anictrl.Fly();

        // The block is reset and fly items are shown once per entry. OnLeave hides them again.
        BlockCtrl.instance.blockCur.RestPosition();
        BlockCtrl.instance.ShowFlyItem();
    }

    public void OnLeave( IState _toState, object param1, object param2 )
    {
        // GameLogic is only touched while an instance exists.
        if ( GameLogic.HasInstance )
        {
            GameLogic.Instance.DetachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
        }
        hero.anictrl.Run();
        BlockCtrl.instance.HideFlyItem();

        //clean an block
        BlockCtrl.instance.CleanJRActorByDistanceFly(BlockCtrl.instance.blockCur, hero.transform.position, 2000);
    }

    public void OnUpdate()
    {
        // Input in this fly state goes to the fast-moving handler with powerUpAllSwitch.
        hero.HandleInputForFastMoving( InputCtrl.GetCurrentInput(), Hero.powerUpAllSwitch);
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
            // Any other lane value keeps the previous LaneTargetPos.
            default:
                break;
        }

        // Passing the door along LastMoveDir, shown by a positive dot product, moves the door
        // point to the current centre line.
        if ( Vector3.Dot( vHeroCurPos - hero.pickUpDoorWorldPos, hero.LastMoveDir ) > 0.0f )
        {
            hero.pickUpDoorWorldPos = hero.PickUpPos + hero.CenterMoveCur;
        }

        // FlyLaneChangeSpeed is used here without the tilt factor that the car and route states
        // apply.
        float speedUseForLane = GameInfoData.instance.FlyLaneChangeSpeed * GameCtrl.Instance.FixByTimeScale( _deltaTime );
        Vector3 laneAdjust = MathUtilLite.TryToMoveToPosWithSpeed( hero.LaneTargetPos, vHeroCurPos, 1.0f, speedUseForLane ) - vHeroCurPos;

        float timeForward = GameCtrl.Instance.FixByTimeScale( _deltaTime );
        Vector3 vDisplacementUse = hero.LastMoveDir * GameInfoData.instance.RunSpeed * timeForward;

        // Forward and sideways moves are combined into one displacement so the controller applies
        // them together.
        hero.MoveHeroFlyByController( _deltaTime, vDisplacementUse + laneAdjust );
        hero.AdjustHeroDir();
        GameInfoData.instance.AccumRaceDistance( timeForward );

        // The return value is ignored, and the duration is decremented by the unscaled fixed step
        // rather than timeForward.
        GameInfoData.instance.DecHeroFlyDuration( _deltaTime );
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

        float min = Mathf.Min( new float[3] { dist1, dist2, dist3 } );

        // The three ifs run in sequence, so ties go to the later lane: right, then left, then
        // middle.
        if ( dist1.Equals( min ) )
            hero.curLane = Hero.Lane.middleMain;
        if ( dist2.Equals( min ) )
            hero.curLane = Hero.Lane.leftMain;
        if ( dist3.Equals( min ) )
            hero.curLane = Hero.Lane.rightMain;
    }

}
