/*
 * Ground coin that a magnet or big-jump trigger can pull in. After MoveToPlayer, Update moves it
 * toward the hero each frame, and after 0.8 s of movement die collects it the same way a touch
 * would. RestPosition clears the pull state and turns the Animation and GoodsCoin components back
 * on.
 */
using UnityEngine;

public class GoodsCoin_ground : GoodsCoin {

	bool isMovingToPlayer = false;
	float moveTimer = 0f;
	public override EActorType GetActorType() {
        return EActorType.coin;
	}

	public override void RestPosition() {
		isMovingToPlayer = false;
		moveTimer = 0f;
		transform.position = CachedTransform.position;
		gameObject.GetComponent<Animation>().enabled = true;
		gameObject.GetComponent<GoodsCoin>().enabled = true;
	}

	public void die() {
		BlockCtrl.instance.PutJRActor(this);
		GameInfoData.instance.GainCoin(this);
		GameCtrl.Instance.hero.PlayEatCoinEffect();
	}

	void Update() {
		if (isMovingToPlayer) {
            // The blend factor is the time-scaled 7.5 times the smoothed delta, so at 0.016 s the
            // coin covers about 12% of the remaining gap each frame.
            transform.position = Vector3.Lerp(transform.position, GameCtrl.Instance.hero.transform.position, GameCtrl.Instance.FixByTimeScale(7.5f) * Time.smoothDeltaTime);

            moveTimer += Time.deltaTime;
            if (moveTimer >= 0.8f) {
				die();
			}
		}
	}

	public void MoveToPlayer() {
		isMovingToPlayer = true;
	}


}
