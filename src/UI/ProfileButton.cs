/*
 * Stats button: on click it plays the button sound and loads the stats scene, after the
 * GroupSlider slide-out finishes when a slider exists, otherwise at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	[RequireComponent(typeof(Button))]
	public class ProfileButton : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(GoToStats);
		}

		private void GoToStats()
		{
			MasterAudioHelper.PlayButtonSound();

			if (GroupSlider.Instance != null)
			{
				GroupSlider.Instance.SlideOut(LoadStats);
			}
			else
			{
				LoadStats();
			}
		}

		private void LoadStats()
		{
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameStatsScene);
		}
	}
}
