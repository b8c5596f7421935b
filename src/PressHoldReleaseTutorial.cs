/*
 * Drives the tutorial hint for the press, hold and release joystick gesture. Four GameEventsHub
 * events move it among Invisible, Prepare, Hold and Release, and SetState shows only the matching
 * visual root. During Hold, a mask's top edge follows the fill progress, measured against the
 * height cached at Start. Finger hints appear only on saga level 0 of solo mode, and
 * ShouldBeEnabled reports true until the fourth tutorial part is completed.
 */
using UnityEngine;
using Selrolor.WelnoNex.Tutorial;

namespace Selrolor.WelnoNex
{
	public class PressHoldReleaseTutorial : MonoBehaviour
	{
		public enum State
		{
			Invisible,
			Prepare,
			Hold,
			Release
		}

		[SerializeField] private GameObject visualRoot;
		[SerializeField] private GameObject prepareVisualRoot;
		[SerializeField] private GameObject holdVisualRoot;
		[SerializeField] private RectTransform holdPanelFMask;
		[SerializeField] private GameObject releaseVisualRoot;

		[SerializeField] private GameObject[] fingers;

		private float maskInitialHeight;

		public static bool ShouldBeEnabled()
		{
			return !RGTutorial_PlayerPrefs.GetIsFourthPartIsCompleted();
		}

		private void Awake()
		{
		}

		private void OnEnable()
		{
			GameEventsHub.OnTutorialJoystickPrepareTime += SetPrepareState;
			GameEventsHub.OnTutorialJoystickHoldTime += SetHoldState;
			GameEventsHub.OnTutorialJoystickReleaseTime += SetReleaseState;
			GameEventsHub.OnTutorialJoystickHideTime += SetInvisibleState;

			// Fingers are re-evaluated on each enable, so a change of mode or level takes effect
			// the next time the component is enabled; null entries are skipped.
			for (int i = 0; i < fingers.Length; i++)
			{
				var f = fingers[i];

				if (f)
				{
					if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
					{
						f.SetActive(true);
					}
					else
					{
						f.SetActive(false);
					}
				}
			}
		}

		private void OnDisable()
		{
			GameEventsHub.OnTutorialJoystickPrepareTime -= SetPrepareState;
			GameEventsHub.OnTutorialJoystickHoldTime -= SetHoldState;
			GameEventsHub.OnTutorialJoystickReleaseTime -= SetReleaseState;
			GameEventsHub.OnTutorialJoystickHideTime -= SetInvisibleState;
		}

		private void SetPrepareState()
		{
			SetState(State.Prepare);
		}

		private void SetReleaseState()
		{
			SetState(State.Release);
		}

		private void SetInvisibleState()
		{
			SetState(State.Invisible);
		}

		private void Start()
		{
			// Starts hidden. Until this caches the mask height, maskInitialHeight is 0, so a Hold
			// event arriving earlier sets the mask offset to 0.
			SetState(State.Invisible);

			if (holdPanelFMask)
			{
				maskInitialHeight = holdPanelFMask.rect.height;
			}
		}

		private void SetState(State state)
		{
			if (visualRoot)
			{
				// Invisible hides the shared root; every other state keeps it active and enables
				// exactly one child root.
				visualRoot.SetActive(state != State.Invisible);
			}

			if (prepareVisualRoot)
			{
				prepareVisualRoot.SetActive(state == State.Prepare);
			}

			if (holdVisualRoot)
			{
				holdVisualRoot.SetActive(state == State.Hold);
			}

			if (releaseVisualRoot)
			{
				releaseVisualRoot.SetActive(state == State.Release);
			}
		}

		private void SetHoldState(float fillProgress)
		{
			fillProgress = Mathf.Clamp(fillProgress, 0, 1f);

			SetState(State.Hold);

			if (holdPanelFMask)
			{
				// Sets the top offset to minus the unfilled share of the cached height, e.g.
				// height 200 and progress 0.25 give offsetMax.y = -150. Progress outside 0–1 is
				// clamped first.
				holdPanelFMask.offsetMax = new Vector2(holdPanelFMask.offsetMax.x, -(1f - fillProgress) * maskInitialHeight);
			}
		}
	}
}
