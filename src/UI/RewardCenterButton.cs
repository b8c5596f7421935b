/*
 * Reward center button: plays the button sound and loads the reward center scene, waiting for
 * GroupSlider's slide-out callback when a slider instance exists, otherwise loading at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	[RequireComponent(typeof(Button))]
	public class RewardCenterButton : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(GoToRewardCenter);
		}

		private void GoToRewardCenter()
		{
			MasterAudioHelper.PlayButtonSound();

			if (GroupSlider.Instance != null)
			{
				GroupSlider.Instance.SlideOut(LoadRewardCenter);
			}
			else
			{
				LoadRewardCenter();
			}
		}

		private void LoadRewardCenter()
		{
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameRewardCenterScene);
		}
	}
}
