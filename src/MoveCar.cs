/// <summary>
/// 火马车
/// </summary>
public class MoveCar : MoveActor
{
	public MoveCar()
	{
        
	}
    
	/// <summary>
	/// Identifies this moving obstacle as the moveCar actor type.
	/// </summary>
	public override EActorType GetActorType()
	{
		return EActorType.moveCar;
	}
}
