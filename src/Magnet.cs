/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl and ten seconds of magnet
 * time are added.
 */
using UnityEngine;

public class Magnet : AGoods {

	float duration = 10f;

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.Magnet;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			GameInfoData.instance.ReplenishHeroMagnetDuration(duration);
		}
	}
}
