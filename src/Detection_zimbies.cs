/*
 * Each frame, if canDetectNPCs is set, this finds colliders on the layer in TagLayerDef.hero
 * within one sphere and acts on the first one that qualifies. A coin-tagged collider is pulled
 * toward the player if it is inside the 360 radius, and a zombie-tagged one inside the forward
 * cone triggers the hero and moves the zombie. Start derives the half-angle and the query radius,
 * so later edits to the angle or radii are not reflected in them.
 */
using UnityEngine;
/// <summary>
/// 检测前方
/// </summary>
public class Detection_zimbies : MonoBehaviour
{
	public Hero hero;
	public float detectionTimeout = 1;
	public float detection360Distance = 5;
	public float detectionForwardDistance = 8;
	public float detectionForwardAngle = 30;
	public bool canDetectCoins;
	public bool canDetectNPCs ;

	float currentTimeout;
	float detectionAngleAbs;
	float detectDistance;

	// Use this for initialization
	void Start ()
	{
		currentTimeout = detectionTimeout;
		// For example, a width of 30 allows 15 degrees on either side of forward in InRange.
		detectionAngleAbs = detectionForwardAngle / 2;
		// The larger radius lets one query serve both checks; defaults 5 and 8 give 8.
		detectDistance = Mathf.Max (detection360Distance, detectionForwardDistance);
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateDetection ();
	}

	private void UpdateDetection ()
	{
		if (!canDetectNPCs)
			return;

		float distance = 0;
		if (canDetectNPCs) {//检测公寓楼的NPC(人及金币)

			Collider[] cols = Physics.OverlapSphere (transform.position, detectDistance, 1 << TagLayerDef.hero);
			for (int i = 0; i < cols.Length; i++) {
				if (cols [i].transform == transform) {
					continue;
				}

				if (canDetectCoins && cols [i].tag == TagLayerDef.coin) {
					distance = (cols [i].transform.position - transform.position).magnitude;
					if (distance < detection360Distance) {
						cols [i].GetComponent<GoodsCoin_ground>().MoveToPlayer();
					}
					// The first coin-tagged collider ends the scan, even when it is too far to be
					// pulled.
					break;
				} else if (cols [i].tag == TagLayerDef.zombies && InRange (cols [i].transform.position, out distance)) {
					hero.getZombies();
					cols[i].GetComponent <MoveActor>().Move();
					break;
				}
			}
		}
	}

	protected void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.yellow - new Color (0, 0, 0, 0.3f);
		plyUtil.GizmoDrawArc (transform.position + Vector3.up * 0.3f, transform.forward, 360f, detection360Distance);
	}

	bool InRange (Vector3 target, out float distance)
	{
		Vector3 dir = target - transform.position;
		distance = dir.magnitude;
		// With the defaults, a target 6 units away and 10 degrees off forward passes; at 20
		// degrees it fails.
		if (distance <= detectionForwardDistance && detectionForwardDistance != 0 && detectionAngleAbs >= Vector3.Angle (dir.normalized, transform.forward)) {
			return true;
		}
		return false;
	}
}
