/*
 * When the hero enters enterTrigger, this pickup goes back to BlockCtrl, a jump animation plays,
 * twenty seconds of fly time are added, and the big-jump and magnet times are cleared. The hero
 * then switches state: Routing becomes RoutingFly, carrying the current route door and distance,
 * and Run, FastMove and Jump become Fly. Any other state keeps its time changes but not a state
 * change.
 */
using UnityEngine;

public class GoodsFly : AGoods {

	float duration = 20f;

	// override JRActor
	public override EActorType GetActorType() {
		return EActorType.goodsFly;
	}

	public override void OnTrigger(ActorTrigger trigger) {
		if (enterTrigger == trigger) {
			BlockCtrl.instance.PutJRActor(this);

			GameCtrl.Instance.hero.anictrl.Jump();
			GameInfoData.instance.ReplenishHeroFlyDuration(duration);
			GameInfoData.instance.ResetBigJumpDuration();
			GameInfoData.instance.ResetMagnetDuration();
			if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Routing) {
				HeroStateRouting stateRouting = GameCtrl.Instance.hero.GetCurState() as HeroStateRouting;
				GameCtrl.Instance.hero.SwitchState(HeroState.RoutingFly, stateRouting.m_routeDoor, stateRouting.m_distance);
			} else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Run) {
				GameCtrl.Instance.hero.SwitchState(HeroState.Fly);
			}
			else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.FastMove)
			{
				GameCtrl.Instance.hero.SwitchState(HeroState.Fly);
			}
			else if (GameCtrl.Instance.hero.GetCurState().GetStateID() == HeroState.Jump)
			{
				GameCtrl.Instance.hero.SwitchState(HeroState.Fly);
			}
		}
	}
}
