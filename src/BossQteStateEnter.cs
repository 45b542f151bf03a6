/*
 * While active, eases the main camera's position and rotation toward the boss QTE camera each
 * frame, and queues finishShowBossQte once the distance value from MathUtilLite.DistancePow drops
 * below 2. The transforms are cached in OnEnter and cleared in OnLeave; if the main camera or the
 * machine is missing, OnEnter only logs a warning.
 */
using UnityEngine;

public class BossQteStateEnter : IState
{
	Transform cameraTransform;
	Transform targetTransform;

	public int GetStateID() {
		return BossQteState.Enter;
	}

	public void OnEnter(StateMachine stateMachine, IState prevState, object param1, object param2) {
		if(GameCtrl.Instance.mainCamera != null) {
			cameraTransform = GameCtrl.Instance.mainCamera.transform;
		}
		else {
			Log.LogWarning("BossQteStateEnter::OnEnter->mainCamera is null");
		}

		BossQteCtrl bossQTE = stateMachine as BossQteCtrl;
		if(bossQTE != null) {
			targetTransform = bossQTE.qteCamera.transform;
		}
		else {
			Log.LogWarning("BossQteStateEnter::OnEnter->stateMachine is null");
		}
	}

	public void OnLeave(IState nextState, object param1, object param2) {
        cameraTransform = null;
        targetTransform = null;
	}

	public void OnUpdate() {
        float deltaTime = GameCtrl.Instance.FixByTimeScale(Time.deltaTime);

        // 位置更新
        cameraTransform.position = Vector3.Lerp(cameraTransform.position, targetTransform.position, 4f * deltaTime);

        // 旋转
        cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation, targetTransform.rotation, 4f * deltaTime);

		// 计算误差
		float distance = MathUtilLite.DistancePow(cameraTransform.position, targetTransform.position);

		// The event is queued on every frame the camera stays close, until the handler switches
		// this machine to Playing.
		if (distance < 2.0f) {
			GameLogic.Instance.QueueEventNow(GameEvent.finishShowBossQte);
        }
	}

	public void OnFixedUpdate() {
	}

	public void OnLateUpdate() {
	}
}
