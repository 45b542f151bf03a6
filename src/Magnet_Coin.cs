/*
 * Pulls ground coins toward the hero: each collider tagged coin that enters this trigger gets
 * GoodsCoin_ground.MoveToPlayer.
 */
using UnityEngine;

public class Magnet_Coin : MonoBehaviour {

    public Magnet_Coin()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "coin")
            other.GetComponent<GoodsCoin_ground>().MoveToPlayer();
    }

}
