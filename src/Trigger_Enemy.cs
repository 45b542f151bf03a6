/*
 * Calls GetPlayer on the Enemy component of any entering collider tagged enemy.
 */
using UnityEngine;

public class Trigger_Enemy : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "enemy")
			other.GetComponent<Enemy>().GetPlayer();
	}

}
