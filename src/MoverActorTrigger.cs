/*
 * Works like ActorTrigger, except that a collider tagged trigger_mover also fires the actor, so
 * objects other than the hero can set it off.
 */
using UnityEngine;

// 移动器类型的触发器，试用于不同角色挂钩后共同生效的情况，如本关卡中的金钱磁铁。

public class MoverActorTrigger : ActorTrigger
{
	void Awake()
	{
		if (null == handlerActor)
			Log.LogError("ActorTrigger::Awake->handler is null." + "object name=" + name);
	}

	void OnTriggerEnter(Collider other)
	{
		if (null == handlerActor)
			return;

		if (other.gameObject == GameCtrl.Instance.hero.gameObject || other.gameObject.tag == "trigger_mover")
		{
			handlerActor.OnTrigger(this);
		} 

	}
	
}
