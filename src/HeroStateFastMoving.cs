/*
 * Runs the fast-moving state: forward motion at three times RunSpeed plus a sideways correction
 * toward the current lane, with the fly animation while active. OnEnter subscribes to the boss-QTE
 * event, resets MoveCurDir from LastMoveDir and starts the fly animation. OnLeave unsubscribes and
 * returns to the run animation. Each fixed step moves the hero through
 * MoveHeroFastMovingByController and draws down the fast-move duration. Input is handled in
 * OnUpdate and movement in OnFixedUpdate.
 */
using System.Linq;
using UnityEngine;

public class HeroStateFastMoving : IEventListener, IState
{
    Hero hero;
    public HeroStateFastMoving( Hero _owner )
    {
        hero = _owner;
    }

    public int GetListenerPriority( uint _eventId )
    {
        return 0;
    }

    /// <summary>
    /// Logs the boss-QTE event and returns false for every id.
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
        return (int)Hero.State.FastMoving;
    }

    public void OnEnter( StateMachine _fsm, IState _fromState, object param1, object param2 )
    {
        Log.LogPrint( "HeroStateRunning.OnEnter: from " + _fromState );

        GameLogic.Instance.AttachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );

        hero.MoveCurDir = MathUtilLite.ApproximateDir(hero.LastMoveDir);
        hero.anictrl.Fly();
    }

    public void OnLeave( IState _toState, object param1, object param2 )
    {
        if ( GameLogic.HasInstance )
        {
            // Detaching only when GameLogic still exists keeps the leave path from accessing a
            // missing instance.
            GameLogic.Instance.DetachListener( this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE );
        }
        hero.anictrl.Run();
    }

    public void OnUpdate()
    {
        // Input is routed to the fast-moving handler, with powerUpAllSwitch as the mask argument.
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

        switch(hero.curLane)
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
                // An unknown lane sets the target to the hero's own position, so laneAdjust
                // becomes zero and only forward motion applies.
                hero.LaneTargetPos = vHeroCurPos;
                break;
        }

        // Once the hero has passed pickUpDoorWorldPos along LastMoveDir (positive dot), the door
        // point is moved to the current centre line.
        if ( Vector3.Dot( vHeroCurPos - hero.pickUpDoorWorldPos, hero.LastMoveDir ) > 0.0f )
        {
            hero.pickUpDoorWorldPos = hero.PickUpPos + hero.CenterMoveCur;
        }

        // Unlike the fly and car states, lane speed here uses LaneChangeSpeed with no tilt factor.
        float speedUseForLane = GameInfoData.instance.LaneChangeSpeed * GameCtrl.Instance.FixByTimeScale( _deltaTime );
        Vector3 laneAdjust = MathUtilLite.TryToMoveToPosWithSpeed( hero.LaneTargetPos, vHeroCurPos, 1.0f, speedUseForLane ) - vHeroCurPos;

        float timeForward = GameCtrl.Instance.FixByTimeScale( _deltaTime );
        // Forward displacement is three times normal running. With RunSpeed 10 and a timeForward
        // of 0.02, the step is 0.6 along LastMoveDir.
        Vector3 vDisplacementUse = 3 * hero.LastMoveDir * GameInfoData.instance.RunSpeed * timeForward;

        hero.MoveHeroFastMovingByController( _deltaTime, vDisplacementUse + laneAdjust );
        hero.AdjustHeroDir();
        GameInfoData.instance.AccumRaceDistance( timeForward );

        // The return value is ignored. This state does not leave on its own when the duration runs
        // out.
        GameInfoData.instance.DecHeroFastMoveDuration(timeForward);
    }

}
