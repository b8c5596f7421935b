/*
 * Button that plays the button sound and loads the leaderboard scene; RequireComponent guarantees
 * the Button that Start attaches the handler to.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    [RequireComponent(typeof(Button))]
    public class WeeklyCompetitionButton : MonoBehaviour
    {
        void Start()
        {
            GetComponent<Button>().onClick.AddListener(LoadLeaderboards);
        }

        void LoadLeaderboards()
        {
            MasterAudioHelper.PlayButtonSound();
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameLeaderboardScene);
        }
    }
}
