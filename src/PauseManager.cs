/*
 * Treats a background pause of five seconds or more as a forfeit outside Tutorial and Practice: on
 * resume it marks the player as not having won, leaves the Photon room and loads the game-over
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrolor.WelnoNex
{
    public class PauseManager : MonoBehaviour
    {
        private const float DISCONNECTION_TIME = 5f;

        private float pauseTime;
        private bool paused;

        private void OnApplicationPause(bool pauseStatus)
        {
    		if (InOutGameExchangeLayer.GameMode == InGameMode.Tutorial ||
    			InOutGameExchangeLayer.GameMode == InGameMode.Practice)
    			return;

    		if (pauseStatus)
            {
                // realtimeSinceStartup is unaffected by Time.timeScale, so the gap measures real
                // time.
                pauseTime = Time.realtimeSinceStartup; 
                paused = true;
            }
            else
            {
                // A resume without a recorded pause does nothing. Paused at 100 s, resuming at
                // 104.9 s continues the match; resuming at 105 s forfeits.
                if (paused)
                {
                    if (Time.realtimeSinceStartup - pauseTime >= DISCONNECTION_TIME)
                    {
                        InOutGameExchangeLayer.PlayerHasWon = false;
                        PhotonNetwork.LeaveRoom();
                        SceneManager.LoadScene((int) RGScenes.OutGameGameOver);
                    }

                    paused = false;
                }
            }
        }
    }
}
