/// <summary>
/// 僵尸
/// </summary>
public class Zombie_girl : Zombie
{
    public Zombie_girl()
    {
        
    }

    /// <summary>
    /// Zombie variant that reports zombie_girl as its actor type.
    /// </summary>
    public override EActorType GetActorType()
    {
        return EActorType.zombie_girl;
    }
}
