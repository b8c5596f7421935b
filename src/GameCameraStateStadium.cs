/*
 * Snaps the camera to one fixed wide stadium view each time this component is enabled.
 */
using UnityEngine;

namespace Selrolor.WelnoNex {
	public class GameCameraStateStadium : MonoBehaviour {
		private readonly Vector3 CAMERA_POS = new Vector3(0f, 10f, -27.8f);
		private readonly Vector3 CAMERA_ROT = new Vector3(26f, 0f, 0f);

		private void OnEnable() {
			transform.position = CAMERA_POS;
			transform.rotation = Quaternion.Euler(CAMERA_ROT);
		}

		private void Start() {
		}
	}
}
