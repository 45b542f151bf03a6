// Stand-in for FingerGestures' PointCloudGesture, the argument of an "OnCustomGesture" message: a
// traced shape matched against named templates; the template it matched best, with the match's
// score and distance.
public class PointCloudGesture
{
    public PointCloudGestureTemplate MatchingGesture;
    public float Score;
    public float Distance;
}
