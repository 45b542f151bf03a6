/// <summary>
/// 水泥车
/// </summary>
public class ObsFencesD : AObsFences
{
    public ObsFencesD()
    {

    }

    /// <summary>
    /// Fence obstacle reporting the obsFencesD actor type; sliding passes it.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.obsFencesD;
    }
}
