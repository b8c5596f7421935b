/*
 * Store button: plays the button sound and opens the main shop scene, through GroupSlider's
 * slide-out callback when a slider exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	[RequireComponent(typeof(Button))]
	public class StoreButton : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(GoToStore);
		}

		private void GoToStore()
		{
			MasterAudioHelper.PlayButtonSound();

			if (GroupSlider.Instance != null)
			{
				GroupSlider.Instance.SlideOut(LoadStore);
			}
            else
            {
                LoadStore();
            }
        }

        private void LoadStore()
        {
            // The static value is set before the load so it is already in place when the shop
            // scene starts.
            ShopSceneController.InitialMenu = ShopSceneMenu.Main;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
        }
	}
}
