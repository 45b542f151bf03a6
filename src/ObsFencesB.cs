/// <summary>
/// 挖机
/// </summary>
public class ObsFencesB : AObsFences
{
    public ObsFencesB()
    {

    }

    /// <summary>
    /// Fence obstacle reporting the obsFencesB actor type; sliding passes it.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.obsFencesB;
    }
}
