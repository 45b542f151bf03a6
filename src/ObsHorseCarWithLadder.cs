/// <summary>
/// 梯子马车，忽略碰撞
/// </summary>
public class ObsHorseCarWithLadder : AObsIgnore
{
    public ObsHorseCarWithLadder()
    {
    }

    public override EActorType GetActorType()
    {
        return EActorType.obsHorseCarWithLadder;
    }


    /// <summary>
    /// Overridden with an empty body, so no trigger ever damages the hero or shakes the camera for
    /// this obstacle.
    /// </summary>
    public override void OnTrigger(ActorTrigger trigger)
    {

    }

} // class ObsHorseCarWithLadder
