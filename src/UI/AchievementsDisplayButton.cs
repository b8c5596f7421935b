/*
 * Hooks a Button up to the platform's native achievements UI. This happens only in a built player
 * on Android or iOS, and only once the social platform manager reports it is initialized. In the
 * editor, on any other platform, or before initialization, Awake deactivates the button's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    [RequireComponent(typeof(Button))]
    public class AchievementsDisplayButton : MonoBehaviour
    {
        private void Awake()
        {
            if (Application.isEditor == false && UserDataManager.Instance.SocialPlatformManager.Initialized == true)
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    GetComponent<Button>().onClick.AddListener(ShowAchievements);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            // Removes every listener on the button, not just ShowAchievements.
            GetComponent<Button>().onClick.RemoveAllListeners();
        }
        
        private void ShowAchievements()
        {
            MasterAudioHelper.PlayButtonSound();
            UnityEngine.Social.ShowAchievementsUI();
        }
    }
}
