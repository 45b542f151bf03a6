/// <summary>
/// Plain int dispatcher priorities, ranging from BACk at 0 to TOP at 999.
/// </summary>
public class EDispatcherPriority
{
    public const int BACk = 0;
    public const int TOP = 999;
}
