// Stand-in for the iTween plug-in: DrawPath only, a gizmo that draws nothing here.
using UnityEngine;

public class iTween
{
    public static void DrawPath(Vector3[] path)
    {
    }
}
