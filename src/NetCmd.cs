/// <summary>
/// No members.
/// </summary>
public class NetCmd
{
}
