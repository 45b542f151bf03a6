/// <summary>
/// 清理器
/// </summary>
public class ObsFencesA : AObsFences
{
    public ObsFencesA()
    {
        
    }

    /// <summary>
    /// Fence obstacle reporting the obsFencesA actor type; sliding passes it.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.obsFencesA;
    }
}
