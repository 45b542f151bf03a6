/// <summary>
/// 阻碍物，不跳过去就扣血
/// </summary>
public class ObsBarrierA : AObsBarrier
{
    public ObsBarrierA()
    {
        
    }

    /// <summary>
    /// Barrier obstacle that reports the ObsBarrierA actor type to callers.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.ObsBarrierA;
    }
}
