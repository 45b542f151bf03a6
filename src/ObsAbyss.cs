/// <summary>
/// 深坑深渊障碍物
/// </summary>
public class ObsAbyss : AObsBarrier
{
    public ObsAbyss()
    {

    }

    public override EActorType GetActorType()
    {
        return EActorType.obsAbyss;
    }
} // class ObsAbyss
