// Stand-in for the FingerGestures plug-in's FingerGestures class: only its swipe directions.
public class FingerGestures
{
    public enum SwipeDirection { None, Left, Right, Up, Down }
}
