/*
 * Calls Move on the MoveActor of any entering collider tagged mover.
 */
using UnityEngine;

public class Trigger_Mover : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "mover")
			other.GetComponent<MoveActor>().Move();
	}

}
