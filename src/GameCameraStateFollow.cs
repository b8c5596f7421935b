/*
 * Positions the camera behind a followed point using one of three presets. Each preset blends a
 * zoomed-out and a zoomed-in pose by a zoom factor that is smoothed toward the value given to
 * SetData. Presets 0 and 1 offset from the focus point, while preset 2 is a fixed world position.
 * For side B, z is mirrored and yaw turned 180°. NextMode cycles through the presets.
 */
using UnityEngine;

namespace Selrolor.WelnoNex {
	public class GameCameraStateFollow : MonoBehaviour {
		private static readonly bool[] IS_POS_RELATIVE = new bool[3] {
			true, true, false
		};

		private static readonly Vector3[] ZOOMED_OUT_POS = new Vector3[3] {
			new Vector3(0f, 10f, -10.5f), new Vector3(0f, 6f, -5.9f), new Vector3(0f, 15f, -22f)
		};

		private static readonly Vector3[] ZOOMED_OUT_ROT = new Vector3[3] {
			new Vector3(26f, 0f, 0f), new Vector3(26f, 0f, 0f), new Vector3(43f, 0f, 0f)
		};

		private static readonly Vector3[] ZOOMED_IN_POS = new Vector3[3] {
			new Vector3(0f, 5f, -11f), new Vector3(0f, 4f, -8f), ZOOMED_OUT_POS[2]
		};

		private static readonly Vector3[] ZOOMED_IN_ROT = new Vector3[3] {
			new Vector3(20f, 0f, 0f), new Vector3(22f, 0f, 0f), ZOOMED_OUT_ROT[2]
		};

		private static float ZOOM_FACTOR_LERP_SPEED = 5f;

		private float zoomFactor;

		private float targetZoomFactor;

		private bool isSideA;

		private Vector3 masterPos = Vector3.zero;

		/// <summary>
		/// Preset 1 (the closer relative view) is used until NextMode is called.
		/// </summary>
		private int index = 1;

		public void SetData(Vector3 masterPos, float targetZoomFactor, bool isSideA) {
			this.masterPos = masterPos;
			this.targetZoomFactor = targetZoomFactor;
			this.isSideA = isSideA;
		}

		private void OnEnable() {
		}

		private void Start() {
		}

		private void Update() {
			// This is exponential smoothing: at 60 fps each frame closes about 8% (5/60) of the
			// gap to the target zoom.
			zoomFactor = Mathf.Lerp(zoomFactor, targetZoomFactor, Time.deltaTime * ZOOM_FACTOR_LERP_SPEED);

			Vector3 pos = transform.position;
			Quaternion rot = transform.rotation;
			
			if (IS_POS_RELATIVE[index]) {
				Vector3 localOffset = Vector3.Lerp(ZOOMED_OUT_POS[index], ZOOMED_IN_POS[index], zoomFactor);
				if (!isSideA) {
					// For example, preset 1 at zoom 0 gives offset (0,6,-5.9), which becomes
					// (0,6,5.9) for side B, placing the camera on the other end.
					localOffset.z *= -1f;
				}
				pos = masterPos + localOffset;
			} else {
				pos = Vector3.Lerp(ZOOMED_OUT_POS[index], ZOOMED_IN_POS[index], zoomFactor);
				if (!isSideA) {
					pos.z *= -1f;
				}
			}

			rot = Quaternion.Lerp(Quaternion.Euler(ZOOMED_OUT_ROT[index]), Quaternion.Euler(ZOOMED_IN_ROT[index]), zoomFactor);
			if (!isSideA) {
				Vector3 euler = rot.eulerAngles;
				rot = Quaternion.Euler(euler.x, euler.y + 180f, euler.z);
			}

			transform.position = pos;
			transform.localRotation = rot;
		}

		public void NextMode() {
			// The preset cycles 1 → 2 → 0 → 1.
			index = (index + 1) % 3;
		}

	}
}
