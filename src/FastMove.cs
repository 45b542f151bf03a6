/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl and one second of
 * fast-move time is added whatever the state; the hero switches to FastMove only from Run.
 */
using UnityEngine;

public class FastMove : AGoods {

	float duration = 1f;

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.FastMove;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			GameInfoData.instance.ReplenishHeroFastMoveDuration(duration);
			if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Run) {
				GameCtrl.Instance.hero.SwitchState(HeroState.FastMove);
			}
		}
	}
}
