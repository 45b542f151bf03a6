using UnityEngine;
using System.Collections;

/// <summary>
/// Destroys or deactivates the object once its particle system has finished
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		// The check restarts on every enable, so an object that was only deactivated is checked
		// again when reused.
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive()
	{
		while(true)
		{
			// Polling every half second means the object can remain up to 0.5 s after its
			// particles end.
			yield return new WaitForSeconds(0.5f);
			// true also checks child particle systems.
			if(!particleSystem.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
				else
				{
					Destroy(gameObject);
				}
				break;
			}
		}
	}
}
