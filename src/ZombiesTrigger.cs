/*
 * Passes itself to the actor's OnTrigger when the hero or a collider tagged car enters, and logs
 * on wake-up if no actor is set.
 */
using UnityEngine;

/**
 * 角色的触发器 ,当角色进入这个区域时触发级事件
 */ 

public class ZombiesTrigger : ActorTrigger {
	
	void Awake()
	{
		if(null == handlerActor)
			Log.LogError("ActorTrigger::Awake->handler is null." + "object name=" + name);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(null == handlerActor)
			return;
		
		if( other.gameObject == GameCtrl.Instance.hero.gameObject || other.gameObject.tag == "car")
			handlerActor.OnTrigger(this);
	}

}
