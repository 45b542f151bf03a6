/*
 * Hero state for shooting while flying. On entry and exit it snaps the hero to the nearest of
 * three lane lines, then calls the hero's shoot start or end. Each fixed step moves forward along
 * LastMoveDir at run speed and sideways toward the lane target, using the fly lane-change speed
 * scaled by device tilt, through the hero's fly controller. Input goes through the fly handler
 * with all lanes allowed.
 */
using UnityEngine;

public class HeroStateShooting : IEventListener, IState
{
    private Hero m_hero;

    public HeroStateShooting(Hero hero)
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
                Log.LogError("HeroStateFlying.HandleEvent: HERO_ENTER_BOSS_QTE");
                break;
        }
        return false;
    }

    public int GetStateID()
    {
        return (int)Hero.HeroStateID.shoot;
    }

    public void OnEnter(StateMachine machine, IState prevState, object prevParam, object curParam)
    {
        // Picking the nearest lane first makes curLane match where the hero actually is before
        // shooting starts.
        CheckLine();
        GameLogic.Instance.AttachListener(this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE);

        m_hero.MoveCurDir = MathUtilLite.ApproximateDir(m_hero.LastMoveDir);
        Debug.Log("shooting enter");
        m_hero.shoot();
    }

    public void OnLeave(IState nextState, object param0, object param1)
    {
        if (GameLogic.HasInstance) GameLogic.Instance.DetachListener(this, (uint)EGameIFEvent.HERO_ENTER_BOSS_QTE);
        // Re-snapping on exit leaves curLane on the nearest lane for the following state.
        CheckLine();
        Debug.Log("shooting over");
        m_hero.shootEnd();
    }

    public void OnUpdate()
    {
        m_hero.HandleInputForFly(InputCtrl.GetCurrentInput(), (int)Hero.Lane.all);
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
                m_hero.LaneTargetPos = m_hero.PickUpPos + m_hero.CenterMoveCur;
                break;
            case Hero.Lane.leftMain:
                m_hero.LaneTargetPos = m_hero.PickUpPos + m_hero.CenterMoveCur + m_hero.MoveCurLeft * 4;
                break;
            case Hero.Lane.rightMain:
                m_hero.LaneTargetPos = m_hero.PickUpPos + m_hero.CenterMoveCur + m_hero.MoveCurRight * 4;
                break;
            // Unlike running, an unknown lane leaves LaneTargetPos as it was from the previous
            // step.
            default:
                break;
        }

        if (Vector3.Dot(curPos - m_hero.pickUpDoorWorldPos, m_hero.LastMoveDir) > 0)
        {
            m_hero.pickUpDoorWorldPos = m_hero.PickUpPos + m_hero.CenterMoveCur;
        }


        // calculate new position
        float speed = GameInfoData.instance.FlyLaneChangeSpeed * GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        // Sideways speed scales with the absolute x tilt of the accelerometer; a level device (x =
        // 0) gives no lane movement, x = 0.5 halves it.
        speed *= Mathf.Abs(Input.acceleration.x);
        Vector3 newPosition = MathUtilLite.TryToMoveToPosWithSpeed(m_hero.LaneTargetPos, curPos, 1f, speed);
        Vector3 adjust = newPosition - curPos;
        float timeForward = GameCtrl.Instance.FixByTimeScale(fDeltaTime);
        Vector3 offset = m_hero.LastMoveDir * GameInfoData.instance.RunSpeed * timeForward;

        m_hero.MoveHeroFlyByController(fDeltaTime, offset + adjust);

        m_hero.AdjustHeroDir();
        GameInfoData.instance.AccumRaceDistance(timeForward);
    }

    private void CheckLine()
    {
        Vector3 nowhero = m_hero.transform.position;
        // Candidate lane points match those HandleMovements uses: centre and 4 units to each side.
        Vector3 p1 = m_hero.PickUpPos + m_hero.CenterMoveCur;
        Vector3 p2 = m_hero.PickUpPos + m_hero.CenterMoveCur + m_hero.MoveCurLeft * 4;
        Vector3 p3 = m_hero.PickUpPos + m_hero.CenterMoveCur + m_hero.MoveCurRight * 4;

        float d1 = MathUtilLite.DistancePow(nowhero, p1);
        float d2 = MathUtilLite.DistancePow(nowhero, p2);
        float d3 = MathUtilLite.DistancePow(nowhero, p3);
        // On ties the later checks win, so right beats left and left beats middle; e.g. equal
        // distances to all three pick rightMain.
        float min = Mathf.Min(d1, d2, d3);
        if (d1.Equals(min))
        {
            m_hero.curLane = Hero.Lane.middleMain;
        }
        if (d2.Equals(min))
        {
            m_hero.curLane = Hero.Lane.leftMain;
        }

        if (d3.Equals(min))
        {
            m_hero.curLane = Hero.Lane.rightMain;
        }

    }
}
