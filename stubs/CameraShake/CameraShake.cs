// Stand-in for Thinksquirrel's CameraShake component (put on the camera): records a shake on the
// camera object for the shake's time instead of moving the camera.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public static CameraShake instance;

        public bool isShaking;
        public float shakeTimeLeft;
        bool mScaled;

        void Awake()
        {
            instance = this;
        }

        public void DoShake()
        {
            DoShake(2, Vector3.one, Vector3.one * 15, 0.1f, 50, 0.2f, 1f, true);
        }

        // Each shake lasts 1/speed seconds.
        public void DoShake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale)
        {
            isShaking = true;
            mScaled = multiplyByTimeScale;
            shakeTimeLeft = Mathf.Max(shakeTimeLeft, numberOfShakes / speed);
        }

        void Update()
        {
            if (!isShaking) return;
            shakeTimeLeft -= mScaled ? Time.deltaTime : Time.unscaledDeltaTime;
            if (shakeTimeLeft <= 0) { shakeTimeLeft = 0; isShaking = false; }
        }
    }
}
