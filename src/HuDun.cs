/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl, ten seconds of HuDun time
 * are added, and the hero plays the HuDun effect.
 */
using UnityEngine;

public class HuDun: AGoods {
	float duration = 10f;

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.HuDun;
	}

	public override void OnTrigger(ActorTrigger trigger)   {
		if (enterTrigger == trigger)
		{
			BlockCtrl.instance.PutJRActor(this);

			GameInfoData.instance.ReplenishHeroHuDunDuration(duration);

			GameCtrl.Instance.hero.PlayHuDunEffect();
		}
    }

}
