/*
 * On entering enterTrigger, switches the hero to LeftRun from Fly, Run, FastMove or Car, clearing
 * the remaining fly time only when leaving Fly. Other states are left unchanged. The type reported
 * is car.
 */
using UnityEngine;

public class LeftRunMode : AGoods {

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.car;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if(enterTrigger == trigger) {
			if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Fly) {
				GameInfoData.instance.ResetFlyDuration();
				GameCtrl.Instance.hero.SwitchState(HeroState.LeftRun);
			} else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Run) {
                Debug.Log(" if (enterTrigger == trigger)");
				GameCtrl.Instance.hero.SwitchState(HeroState.LeftRun);
			}
			else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.FastMove)
			{
				GameCtrl.Instance.hero.SwitchState(HeroState.LeftRun);
			}
			else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Car)
			{
				GameCtrl.Instance.hero.SwitchState(HeroState.LeftRun);
			}
		}
	}
}
