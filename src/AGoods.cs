/*
 * Abstract base for pickups; Awake logs an error when enterTrigger, which each subclass compares
 * against in OnTrigger, is unassigned.
 */
using UnityEngine;

public abstract class AGoods : JRActor {

	public ActorTrigger enterTrigger;

	protected AGoods() {
		// 禁止被实例化
	}

	void Awake() {
		if (null == enterTrigger) {
			Log.LogError("AGoods.Awake: enterTrigger unassigned!name=" + name);
		}
	}
}
