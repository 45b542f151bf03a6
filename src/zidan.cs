/*
 * Removes its object 0.5 seconds after spawning, or on touching a zombies-tagged collider, whose
 * Zombie it kills.
 */
using UnityEngine;

public class zidan : MonoBehaviour {
	private float	time = 0;
	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;

		if(time >= 0.5f)
			Object.Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "zombies")
		{
			// Destroy takes effect at frame end, so the Die call below still runs.
			Object.Destroy(gameObject);

			other.gameObject.GetComponent<Zombie>().Die();
		}
	}
}
