/*
 * Lets the back button leave the match only before the game starts. The base back action is set in
 * matchmaking and solo modes and cleared in every other mode. It is cleared again once
 * ReadyToStartTheGame is raised.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrolor.WelnoNex
{
    public class InGameSceneBackButtonAction : MonoBehaviour
    {
        void Start()
        {
            if (InOutGameExchangeLayer.GameMode == InGameMode.Matchmaking
                || InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                // In other modes the base action is cleared, so the back button does nothing here.
                BackButtonManager.Instance.SetBaseBackAction(OnBackButton);
            }
            else
            {
                BackButtonManager.Instance.SetBaseBackAction(null);
            }
        }

        void OnEnable()
        {
            // Once the game is ready to start, the back action is removed, so the match cannot be
            // left this way.
            GameEventsHub.ReadyToStartTheGame += DisableBackButton;
        }

        void OnDisable()
        {
            GameEventsHub.ReadyToStartTheGame -= DisableBackButton;
        }

        /// <summary>
        /// Leaves the Photon room if this client is in one, then loads the stadium selection scene
        /// for matchmaking or the saga map for solo mode.
        /// </summary>
        void OnBackButton()
        {
            // leave room if connected to the network
            if (PhotonNetwork.inRoom)
            {
                PhotonNetwork.LeaveRoom();
            }

            if (InOutGameExchangeLayer.GameMode == InGameMode.Matchmaking)
            {
                SceneManager.LoadScene((int)RGScenes.OutGameStadiumSelectionScene);
            }

            if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                SceneManager.LoadScene((int)RGScenes.OutGameSagaMapScene);
            }
        }

        void DisableBackButton()
        {
            BackButtonManager.Instance.SetBaseBackAction(null);
        }
    }
}
