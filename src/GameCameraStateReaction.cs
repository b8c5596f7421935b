/*
 * Each SetData call resets the camera to one fixed local position and angle. For side A these are
 * mirrored across x and z and the yaw is turned 180°.
 */
using UnityEngine;

namespace Selrolor.WelnoNex {
	public class GameCameraStateReaction : MonoBehaviour {
		private readonly Vector3 CAMERA_LOCAL_POS = new Vector3(0f, 1f, 5.44f);
		private readonly Vector3 CAMERA_LOCAL_ROT = new Vector3(-5.77f, -31.14f, 1.54f);

		private bool isSideA;

		private Vector3 masterPos = Vector3.zero;

		private void Start() {
		}

		public void SetData(Vector3 masterPos, bool isSideA) {
			this.masterPos = masterPos;
			this.isSideA = isSideA;

			transform.localPosition = CAMERA_LOCAL_POS;
			transform.localRotation = Quaternion.Euler(CAMERA_LOCAL_ROT);

			// The local position (0,1,5.44) becomes (0,1,-5.44) for side A, and the yaw of -31.14°
			// becomes about 148.86°.
			if (this.isSideA) {
				Vector3 localPos = transform.localPosition;
				localPos.x *= -1f;
				localPos.z *= -1f;
				transform.localPosition = localPos;

				Vector3 localEuler = transform.localRotation.eulerAngles;
				localEuler.y += 180f;
				transform.localRotation = Quaternion.Euler(localEuler);
			}
		}
	}
}
