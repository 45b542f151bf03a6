/// <summary>
/// 矿坑看不见的墙
/// </summary>
public class ObsInvisibleWall : AObsBarrier
{
    public ObsInvisibleWall()
    {
        
    }

    /// <summary>
    /// Barrier obstacle reporting obsInvisibleWall; it damages like any other barrier.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.obsInvisibleWall;
    }
}
