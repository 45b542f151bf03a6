/*
 * Airborne coin; it only reports the flyCoin type and takes its pickup handling from GoodsCoin.
 */
using UnityEngine;

public class GoodsCoin_fly : GoodsCoin {

	public override EActorType GetActorType() {
		return EActorType.flyCoin;
	}
}
