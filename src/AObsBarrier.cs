/// <summary>
/// 直接碰撞障碍物处理
/// </summary>
public abstract class AObsBarrier : AObstacle
{
    /// <summary>
    /// Only a trigger equal to this value reacts; any other trigger reaching OnTrigger is ignored.
    /// </summary>
    public ActorTrigger m_TriggerType;

    protected AObsBarrier()
    {
        
    }

    public override EObstacleType GetObstacleType()
    {
        return EObstacleType.barrier;
    }

    /// <summary>
    /// A matching trigger shakes the camera, then reduces HP with reason crashBarrier, with no
    /// check of the hero's animation.
    /// </summary>
    public override void OnTrigger(ActorTrigger trigger)
    {
        if (m_TriggerType == trigger)
        {
            ThinksquirrelSoftware.Utilities.CameraShake.instance.DoShake();
            TakeDamage(EReduceHPReason.crashBarrier);
        }
    }
} // class AObsBarrier
