/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl, PanelCarMode is shown,
 * and the hero switches to Car from Fly, Run or FastMove. The remaining fly time is cleared only
 * when leaving Fly. In any other state, the panel still shows but the hero's state doesn't change.
 */
using UnityEngine;

public class CarMode : AGoods {

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.car;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if(enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);
			WindowMgr.instance.Show("PanelCarMode");
			if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Fly) {
				GameInfoData.instance.ResetFlyDuration();
				GameCtrl.Instance.hero.SwitchState(HeroState.Car);
			} else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Run) {
				GameCtrl.Instance.hero.SwitchState(HeroState.Car);
			}
			else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.FastMove)
			{
				GameCtrl.Instance.hero.SwitchState(HeroState.Car);
			}
		}
	}
}
