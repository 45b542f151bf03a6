// Stand-in for FingerGestures' TapGesture, the argument of an "OnTap" message: where the tap was,
// in screen pixels.
using UnityEngine;

public class TapGesture
{
    public Vector2 Position;
}
