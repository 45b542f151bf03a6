/// <summary>
/// 障碍物树
/// </summary>
public class ObsTree01 : AObsBarrier
{
    public ObsTree01()
    {
        
    }

    /// <summary>
    /// Barrier obstacle that reports tree01 as its actor type.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.tree01;
    }
}
