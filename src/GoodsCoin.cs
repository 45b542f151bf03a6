/*
 * Abstract coin base: on entering enterTrigger, the coin goes back to BlockCtrl, is counted
 * through GainCoin with itself as the argument, and the hero plays the coin effect.
 */
using UnityEngine;

public abstract class GoodsCoin : AGoods {

	public uint magValue = 1;
	protected GoodsCoin() {
		// 禁止被实例化
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			GameInfoData.instance.GainCoin(this);
			GameCtrl.Instance.hero.PlayEatCoinEffect();
		}
	}
}
