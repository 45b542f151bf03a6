/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl and the hero switches to
 * Shoot from Fly, Run or FastMove. The remaining fly time is cleared only when leaving Fly; in any
 * other state, the pickup is still used up but the hero's state stays the same.
 */
using UnityEngine;

public class Shoot : AGoods {
	
	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.shoot;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			if(GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Fly) {
				GameInfoData.instance.ResetFlyDuration();
				GameCtrl.Instance.hero.SwitchState(HeroState.Shoot);
			} else if(GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Run) {
				GameCtrl.Instance.hero.SwitchState(HeroState.Shoot);
			}
			else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.FastMove)
			{
				GameCtrl.Instance.hero.SwitchState(HeroState.Shoot);
			}
		}
	}
}
