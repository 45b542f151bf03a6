// Stand-in for NGUI's NGUITools helpers: RandomRange only.
using UnityEngine;

static public class NGUITools
{
    // Both bounds are included.
    static public int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }
}
