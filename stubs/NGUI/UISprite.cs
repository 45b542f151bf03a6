// Stand-in for NGUI's UISprite (an image widget): keeps how much of the sprite is filled (0 to 1).
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1f;
}
