using UnityEngine;

public class ShootEnd : AGoods 
{
	public override EActorType GetActorType ()
	{
		return EActorType.shootEnd;
	}
	
	public override void OnTrigger (ActorTrigger trigger)
	{
		if (enterTrigger == trigger) 
		{

			// Only its enter trigger counts; the pickup is handed back to BlockCtrl and the
			// hero leaves shooting only if shooting is its current state.
			BlockCtrl.instance.PutJRActor (this);
			if(GameCtrl.Instance.hero.GetCurState().GetStateID()==EHeroState.heroShooting)
			{
				GameCtrl.Instance.hero.SwitchState(EHeroState.heroRunning);
			}
		}
	}
}
