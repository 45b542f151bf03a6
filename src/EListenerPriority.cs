/// <summary>
/// Plain int listener priorities spaced fifty apart: APP 0, CONTROLLER 50, VIEW 100.
/// </summary>
public class EListenerPriority
{
    public const int APP = 0;
    public const int CONTROLLER = 50;
    public const int VIEW = 100;
}
