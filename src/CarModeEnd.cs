/*
 * When the hero enters enterTrigger, this marker goes back to BlockCtrl and the hero switches from
 * Car to Run; other states are left as they are.
 */
using UnityEngine;

public class CarModeEnd : AGoods {

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.carEnd;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Car) {
				GameCtrl.Instance.hero.SwitchState(HeroState.Run);
			}
		}
	}
}
