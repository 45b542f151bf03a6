using UnityEngine;

/// <summary>
/// This class is never instanced.
/// </summary>
public abstract class Enemy : AObsBarrier {

	public GameObject target;
	public ActorTrigger enemyTrigger;

	protected Enemy() {
		// 禁止被实例化
	}

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.tree01;
	}

    public void GetPlayer() {
        Debug.Log("create");
    }


}
