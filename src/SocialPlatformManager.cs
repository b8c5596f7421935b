/*
 * Signs the player into the platform's social service and brings its achievement state in line
 * with local progress. Initialization activates Google Play Games as the social platform and
 * starts authentication; on iPhone it also enables Game Center completion banners. After a
 * successful sign-in, achievements are loaded, and any not yet completed there are updated from
 * the matching local achievement.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace Selrolor.WelnoNex
{
    public class SocialPlatformManager
    {
        public bool Initialized { get; private set; }

        public void InitializeSocialPlatformManager()
        {
            // Initialized becomes true only after a successful sign-in, so calling again while
            // authentication is pending or after a failure repeats the whole setup.
            if (Initialized)
            {
                return;
            }

            InitializeGooglePlayGames();
            UnityEngine.Social.localUser.Authenticate(OnAuthenticated);

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                //Show achievement completion banners
                GameCenterPlatform.ShowDefaultAchievementCompletionBanner(enabled: true);
            }
        }

        private void OnAuthenticated(bool success)
        {
            if (success)
            {
                Initialized = true;
                UnityEngine.Social.LoadAchievements(OnLoadedAchivements);
                Debug.Log("#Social#Login successful");
            }
            else
            {
                Debug.Log("#Social#Failed to sign into the current social platform");
            }
        }

        private void InitializeGooglePlayGames()
        {
            PlayGamesPlatform.DebugLogEnabled = true;

            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

            PlayGamesPlatform.InitializeInstance(config);

            // Activate makes Play Games the implementation behind UnityEngine.Social, which the
            // authentication call uses.
            PlayGamesPlatform.Activate();
        }

        private void OnLoadedAchivements(IAchievement[] achievements)
        {
            Debug.Log("#Social#Loaded achievements");

            foreach (IAchievement achievement in achievements)
            {
                // Achievements already completed on the platform, and ids with no local
                // counterpart, are left alone.
                if (!achievement.completed && UserDataManager.Instance.AchievementManager.TryGetAchievement(achievement.id, out WelnoNexAchievement rgAchievement))
                {
                    if (rgAchievement.Incremental)
                    {
                        double socialProgress = rgAchievement.CalculateSocialProgress();

                        // Progress only moves upward: local 60 against platform 40 reports 60,
                        // while local 30 against platform 40 sends nothing.
                        if (socialProgress > achievement.percentCompleted)
                        {
                            rgAchievement.ReportProgress(socialProgress);
                            Debug.Log("#Social#Local progress is higher than Google Play Games progress, update GPG progress");
                        }
                    }
                    else
                    {
                        // Non-incremental achievements are reported at 100 once they are unlocked
                        // or claimed locally.
                        if (rgAchievement.State == WelnoNexAchievementState.Unlocked ||
                            rgAchievement.State == WelnoNexAchievementState.Claimed)
                        {
                            rgAchievement.ReportProgress(100);
                        }
                    }
                }
            }
        }

        private void OnLoadedAchievementDescriptions(IAchievementDescription[] achievementDescriptions)
        {
            Debug.Log("#Social#Loaded achievement descriptions");
        }
    }
}
