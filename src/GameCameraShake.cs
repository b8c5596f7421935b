/*
 * Jitters the camera's position for 0.15 s each time this component is enabled, then disables
 * itself.
 */
using UnityEngine;

namespace Selrolor.WelnoNex {
	public class GameCameraShake : MonoBehaviour {
		private static float SINGLE_SHAKE_MAX_AMPLITUDE = 0.35f;

		private static float SINGLE_SHAKE_DURATION = 0.15f;

		private float singleShakeTimer = SINGLE_SHAKE_DURATION + 0.01f;

		private void OnEnable() {
			singleShakeTimer = 0f;
		}

		private void LateUpdate() {
			// The time check runs before the increment, so one more jittered frame runs after the
			// timer passes 0.15 s.
			if (singleShakeTimer > SINGLE_SHAKE_DURATION) {
				this.enabled = false;
				return;
			}
			singleShakeTimer += Time.deltaTime;

			// LateUpdate places the random offset (up to 0.35 units in any direction) on top of
			// whatever position was set during Update.
			Vector3 offsetWithoutShake = transform.position;
			Vector3 offsetWithShake = offsetWithoutShake + Random.insideUnitSphere * SINGLE_SHAKE_MAX_AMPLITUDE;

			transform.position = offsetWithShake;
		}
	}
}
