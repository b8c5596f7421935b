/*
 * Loads the in-game court scene that matches the stadium id picked in matchmaking, as soon as this
 * component starts. LoadCourt maps each known id constant to an RGScenes entry's name. Any other
 * id logs an error and falls back to the first court. The coroutine LoadCourtScene then waits for
 * the scene to finish loading and only afterwards invokes GameEventsHub.OnCourtLoaded.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

using Object = UnityEngine.Object;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrolor.WelnoNex
{
    public class CourtLoader : MonoBehaviour
    {
        public const string STADIUM_ID_01 = "stadium0";
        public const string STADIUM_ID_02 = "stadium1";
        public const string STADIUM_ID_03 = "stadium2";
        public const string STADIUM_ID_04 = "stadium3";
        public const string STADIUM_ID_05 = "stadium4";
        public const string STADIUM_ID_LONDON = "stadium_london";
        public const string STADIUM_ID_US = "stadium_us";

        void Start()
        {
            LoadCourt();
        }

        private void LoadCourt()
        {
            string scene = null;

            switch(InOutGameExchangeLayer.MatchmakingStadiumId)
            {
                case STADIUM_ID_01:
                    scene = RGScenes.InGameCourt01.name;
                    break;

                case STADIUM_ID_02:
                    scene = RGScenes.InGameCourt02.name;
                    break;

                case STADIUM_ID_03:
                    scene = RGScenes.InGameCourt03.name;
                    break;

                case STADIUM_ID_04:
                    scene = RGScenes.InGameCourt04.name;
                    break;

                case STADIUM_ID_05:
                    scene = RGScenes.InGameCourt05.name;
                    break;

                case STADIUM_ID_LONDON:
                    scene = RGScenes.InGameCourt_London.name;
                    break;

                case STADIUM_ID_US:
                    scene = RGScenes.InGameCourt_US.name;
                    break;

                default:
                    Debug.LogErrorFormat(this, "Unknown stadium id: {0}", InOutGameExchangeLayer.MatchmakingStadiumId);
                    scene = RGScenes.InGameCourt01.name;
                    break;
            }

            StartCoroutine(LoadCourtScene(scene));
        }

        private IEnumerator LoadCourtScene(string sceneName)
        {
            // A null or empty name loads nothing and raises no court-loaded event.
            if(!string.IsNullOrEmpty(sceneName))
            {
                // Additive mode keeps the scene holding this loader loaded alongside the court.
                yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

                GameEventsHub.OnCourtLoaded.Invoke();
            }
        }
    }

}
