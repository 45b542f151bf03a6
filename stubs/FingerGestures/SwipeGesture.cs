// Stand-in for FingerGestures' SwipeGesture, the argument of an "OnSwipe" message: its direction.
public class SwipeGesture
{
    public FingerGestures.SwipeDirection Direction;
}
