using UnityEngine;

/// <summary>
/// Waits until the runner is more than 3 units ahead of the main camera, then hands back to normal
/// play.
/// </summary>
public class BossQteStateLeave : IState
{
    Transform cameraTransform;
    Transform heroTransform;
	public int GetStateID() {
		return BossQteState.Leave;
	}

	public void OnEnter(StateMachine a, IState prevState, object b, object c) {
        cameraTransform = GameCtrl.Instance.mainCamera.transform;
        heroTransform = GameCtrl.Instance.hero.transform;
	}

	public void OnLeave(IState a, object b, object c) {
        cameraTransform = null;
        heroTransform = null;
	}

	public void OnUpdate() {
        // 计算 相机位置与目标的向量
        Vector3 dir = cameraTransform.rotation * MathUtilLite.Forward;
        Vector3 dir2 = heroTransform.position - cameraTransform.position;
        bool isAhead = Vector3.Dot(dir, dir2) > 0;
        // Compares squared distance: 9 is a 3-unit range.
        bool isFar = dir2.sqrMagnitude > 9;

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
