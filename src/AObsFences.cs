/*
 * Base for fence obstacles that hurt the hero only when it is not sliding. A matching trigger with
 * a hero present and an animation state other than slide shakes the camera and deals crashFences
 * damage; sliding passes through untouched.
 */
using UnityEngine;
/// <summary>
/// 障碍物——栅栏
/// </summary>
public abstract class AObsFences : AObstacle
{
    public ActorTrigger m_TriggerType;

    protected AObsFences()
    {
        
    }

    public override EObstacleType GetObstacleType()
    {
        return EObstacleType.fences;
    }

    public override void OnTrigger(ActorTrigger trigger)
    {
        if (m_TriggerType == trigger)
        {
            Hero hero = GameCtrl.Instance.hero;
            // With no hero there is nothing to check the slide against, so no damage is dealt.
            if (null == hero)
            {
                return;
            }
            if (hero.anictrl.aniState != HeroAnimationCtrl.AnimationState.slide)
            {
                ThinksquirrelSoftware.Utilities.CameraShake.instance.DoShake();
                TakeDamage(EReduceHPReason.crashFences);
            }
        }
    }

} // class AObsFences
