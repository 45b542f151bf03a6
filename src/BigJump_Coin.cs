/*
 * Pulls ground coins toward the hero: each collider tagged coin that enters this trigger gets
 * GoodsCoin_ground.MoveToPlayer.
 */
using UnityEngine;

public class BigJump_Coin : MonoBehaviour
{
    public BigJump_Coin()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "coin")
            other.GetComponent<GoodsCoin_ground>().MoveToPlayer();
    }

}
