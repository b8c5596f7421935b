/*
 * Settings button: plays the button sound, then loads the settings scene directly or from
 * GroupSlider's slide-out completion callback when a slider exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	[RequireComponent(typeof(Button))]
	public class SettingsButton : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(GoToSettings);
		}

		private void GoToSettings()
		{
			MasterAudioHelper.PlayButtonSound();

			if (GroupSlider.Instance != null)
			{
				GroupSlider.Instance.SlideOut(LoadSettings);
			}
			else
			{
				LoadSettings();
			}
		}

		private void LoadSettings()
		{
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameSettingsScene);
		}
	}
}
