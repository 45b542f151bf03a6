/// <summary>
/// GameRunningFlag bits used by the network code; they share the bits of GameRunningFlag.EFlag.
/// </summary>
public class GameRunningFlagType
{
    public const uint NET_CONNETCTED = (uint)GameRunningFlag.EFlag.logicNetConOk;
    public const uint NET_AUTHORIZED = 1u << 2;
    public const uint NET_ESTABLISHING = (uint)GameRunningFlag.EFlag.tryingToEstablishNetCon;
    public const uint NET_SHOULD_AUTO_CONNECT = (uint)GameRunningFlag.EFlag.isNetConEverBeenOk;
}
