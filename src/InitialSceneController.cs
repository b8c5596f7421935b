/*
 * Entry point of the initial scene: mutes two log channels, caps the frame rate at 60, initializes
 * game settings and shows the loading popup. It then starts authentication and loads the main menu
 * scene by its build index when authentication completes. OnDestroy removes the handler from the
 * shared authentication manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.WelnoNex.UI;

namespace Selrolor.WelnoNex
{
	public class InitialSceneController : MonoBehaviour
	{
		private AuthenticationManager authenticationManager;
		private bool receivedServerTime;
		private bool initializedInventory;
		private bool initializedResources;

		private void Start()
		{
            Selrolor.Belvinia.Services.Registry.Log.MuteChannel(BelviniaManager.LOG_CHANNEL);
            Selrolor.Belvinia.Services.Registry.Log.MuteChannel("http");

            Application.targetFrameRate = 60;

            GameSettings.InitializeGameSettings();
            PopupManager.Instance.ShowLoadingPopup();

			authenticationManager = UserDataManager.Instance.BelviniaManager.authenticationManager;
			// Subscribed before starting so a completion raised during StartAuthenticationProcess
			// is not missed.
			authenticationManager.CompletedAuthentication += LoadMainMenu;
			authenticationManager.StartAuthenticationProcess();
		}

        private void OnDestroy()
        {
            authenticationManager.CompletedAuthentication -= LoadMainMenu;
        }

        private void LoadMainMenu()
        {
            SceneManager.LoadScene((int)RGScenes.OutGameMainMenuScene);
        }
	}
}
