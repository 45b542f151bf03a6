// Stand-in for NGUI's UILabel (a text widget): keeps the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}
