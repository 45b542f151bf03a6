// Stand-in for NGUI's UIRoot (the root of the UI hierarchy): holds the height the UI is laid out for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
