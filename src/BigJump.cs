/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl and ten seconds of
 * big-jump time are added through GameInfoData.
 */
using UnityEngine;

public class BigJump: AGoods {

	float duration = 10f;

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.BigJump;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			GameInfoData.instance.ReplenishHeroBigJumpDuration(duration);
		}
    }

}
