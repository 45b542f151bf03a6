/// <summary>
/// No members.
/// </summary>
public class NetCmd
{
}

/// <summary>
/// Command ids of CSMsgC: the heartbeat is the command whose payload is CSDataC.chHeartBeat.
/// </summary>
public enum CSCmd
{
    CMD_BEAT_C = 21,
}

/// <summary>
/// CSMsgS.nEno values.
/// </summary>
public enum ENetConErr
{
    ERROR_SUCC = 0,
}
