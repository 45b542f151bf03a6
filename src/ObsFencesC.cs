/// <summary>
/// 卷扬车
/// </summary>
public class ObsFencesC : AObsFences
{
    public ObsFencesC()
    {
        
    }

    /// <summary>
    /// Fence obstacle reporting the obsFencesC actor type; sliding passes it.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.obsFencesC;
    }
}
