/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl and ten seconds of
 * double-score time are added.
 */
using UnityEngine;

public class DoubleScore : AGoods {

	float duration = 10f;

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.doubleScore;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			GameInfoData.instance.ReplenishHeroDoubleScoreDuration(duration);
		}
	}
}
