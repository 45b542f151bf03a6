/// <summary>
/// 空位置点
/// </summary>
public class NullPos : JRActor
{
    public NullPos()
    {

    }

    /// <summary>
    /// Reports EActorType.relivePos as the type of this position marker.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.relivePos;
    }
}
