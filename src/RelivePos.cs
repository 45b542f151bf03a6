/// <summary>
/// 复活点
/// </summary>
public class RelivePos : JRActor
{
    public RelivePos()
    {

    }

    public override EActorType GetActorType()
    {
        // Reports EActorType.nullPos as the type of this position marker.
        return EActorType.nullPos;
    }
}
