/*
 * After the QTE, watches the main camera and the hero each frame. Once the hero is in front of the
 * camera (positive dot product with its forward) and more than 3 units away (squared distance over
 * 9), it queues finishShowNormalCam, which makes BossQteCtrl stop this state and set the hero
 * running again.
 */
using UnityEngine;

public class BossQteStateLeave : IState
{
    Transform cameraTransform;
    Transform heroTransform;
	public int GetStateID() {
		return BossQteState.Leave;
	}

	public void OnEnter(StateMachine machine, IState prevState, object param1, object param2) {
        cameraTransform = GameCtrl.Instance.mainCamera.transform;
        heroTransform = GameCtrl.Instance.hero.transform;
	}

	public void OnLeave(IState nextState, object param1, object param2) {
        cameraTransform = null;
        heroTransform = null;
	}

	public void OnUpdate() {
        // 计算 相机位置与目标的向量
        Vector3 cameraForward = cameraTransform.rotation * MathUtilLite.Forward;
        Vector3 toHero = heroTransform.position - cameraTransform.position;
        bool isAhead = Vector3.Dot(cameraForward, toHero) > 0;
        bool isFar = toHero.sqrMagnitude > 9;

        // 误差超过规定值
        if (isAhead && isFar) {
            GameLogic.Instance.QueueEventNow(GameEvent.finishShowNormalCam);
        }
	}

	public void OnFixedUpdate() {
	}

	public void OnLateUpdate() {
	}
}
