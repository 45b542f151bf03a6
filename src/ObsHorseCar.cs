/// <summary>
/// 飞火马车
/// </summary>
public class ObsHorseCar : AObsBarrier
{
    public ObsHorseCar()
    {
        
    }

    /// <summary>
    /// Barrier obstacle that reports obsHorseCar as its actor type.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.obsHorseCar;
    }
}
