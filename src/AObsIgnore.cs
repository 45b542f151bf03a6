/// <summary>
/// 可忽略处理的障碍物
/// </summary>
public abstract class AObsIgnore : AObstacle
{
    protected AObsIgnore()
    {
        
    }

    public override EObstacleType GetObstacleType()
    {
        return EObstacleType.ignore;
    }
} // class AObsIgnore
