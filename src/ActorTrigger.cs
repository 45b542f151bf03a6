/*
 * Passes itself to the assigned actor's OnTrigger when the hero's collider enters this trigger,
 * and logs on wake-up if no actor is assigned.
 */
using UnityEngine;

/**
 * 角色的触发器 ,当角色进入这个区域时触发级事件
 */ 

public class ActorTrigger : MonoBehaviour {
	public JRActor handlerActor;

	void Awake()
	{
		if(null == handlerActor)
			Log.LogError("ActorTrigger::Awake->handler is null." + "object name=" + name);
	}

	void OnTriggerEnter(Collider other)
	{
		if(null == handlerActor)
			return;

		if( other.gameObject == GameCtrl.Instance.hero.gameObject )
			handlerActor.OnTrigger(this);
	}

}
