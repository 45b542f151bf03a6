/*
 * Pit obstacle: a matching trigger ends the game at once through GameDie with reason dropHole,
 * bypassing m_hpReduceVal and TakeDamage.
 */
using UnityEngine;
/// <summary>
/// 障碍物——坑洞
/// </summary>
public class die_plan : AObstacle
{
    public ActorTrigger m_TriggerType;

    public die_plan()
    {

    }

    public override EObstacleType GetObstacleType()
    {
        return EObstacleType.barrier;
    }

    public override EActorType GetActorType()
    {
        return EActorType.obsFencesA;
    }

    public override void OnTrigger(ActorTrigger trigger)
    {
        if (m_TriggerType == trigger)
        {
            GameCtrl.Instance.GameDie(EReduceHPReason.dropHole);
        }
    }
} // class die_plan
