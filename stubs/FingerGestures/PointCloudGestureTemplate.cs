// Stand-in for FingerGestures' PointCloudGestureTemplate: a named shape a traced gesture is
// matched against (only its name is read).
using UnityEngine;

public class PointCloudGestureTemplate : Object
{
}
