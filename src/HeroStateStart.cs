/*
 * Idle hero state before the run begins: entering plays the stand animation, leaving plays the
 * begin animation, and input is handled as on the ground with all lanes allowed; it does no
 * movement of its own.
 */
using UnityEngine;

public class HeroStateStart : IState
{
    private Hero m_hero;
    public HeroStateStart(Hero hero)
    {
        m_hero = hero;
    }

    public int GetListenerPriority(uint iEventId)
    {
        return 0;
    }

    public int GetStateID()
    {
        return (int)Hero.HeroStateID.start;
    }

    public void OnEnter(StateMachine machine, IState prevState, object prevParam, object curParam)
    {
        Log.LogError("HeroStateRunning.OnEnter: from " + prevState);
        m_hero.anictrl.Start_Stand();
        Debug.Log("m_hero.anictrl.Start_Stand ();");
    }

    /// <summary>
    /// The begin animation starts whatever state follows, with no check of nextState.
    /// </summary>
    public void OnLeave(IState nextState, object param0, object param1)
    {
        m_hero.anictrl.Start_Begin();
    }

    public void OnUpdate()
    {
        m_hero.HandleInputForGround(InputCtrl.GetCurrentInput(), (int)Hero.Lane.all);
    }

    public void OnFixedUpdate()
    {
    }

    public void OnLateUpdate()
    {

    }
} // class HeroStateStart
