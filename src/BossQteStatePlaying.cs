/*
 * During the QTE, takes the QTE camera's field of view from the local y of lerpObject each frame,
 * so the animated lerpObject drives the zoom; for example, y = 0.0105 gives 5714.29 * 0.0105 ≈ 60.
 * OnEnter plays the controller's default animation, and OnLeave stops it and samples its clip at
 * time 0 to reset the pose.
 */
using UnityEngine;

public class BossQteStatePlaying : IState
{
	const float fovScale = 5714.29f;
	BossQteCtrl bossQte;
	Camera qteCamera;
	Transform lerpTransform;

	public BossQteStatePlaying() {
	}

    public int GetStateID() {
        return BossQteState.Playing;
    }

	public void OnEnter(StateMachine machine, IState prevState, object param1, object param2) {

        bossQte = machine as BossQteCtrl;
		qteCamera = bossQte.qteCamera.camera;
		qteCamera.nearClipPlane = 0.01f;

		lerpTransform = bossQte.lerpObject.transform;

        bossQte.animation.Play();
	}

	public void OnLeave(IState nextState, object param1, object param2) {

        bossQte.animation.Stop();
        bossQte.gameObject.SampleAnimation(bossQte.animation.clip, 0);

        bossQte = null;
        lerpTransform = null;
        qteCamera = null;
	}

	public void OnUpdate() {
		// 更新缩放量
		qteCamera.fieldOfView = fovScale * lerpTransform.localPosition.y;
	}

	public void OnFixedUpdate() {
	}

	public void OnLateUpdate() {
	}
}
