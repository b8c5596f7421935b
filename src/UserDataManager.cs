/*
 * Holds the single shared UserDataManager, which creates and owns every game sub-manager and keeps
 * a clock based on server time. MonoBehaviour-based managers are added as components on this
 * GameObject, so they live and die with it, while the others are plain objects. The clock is set
 * from a server timestamp and then advanced by real elapsed time.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class UserDataManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to wake; later instances destroy their own GameObject and
        /// leave this unchanged.
        /// </summary>
        public static UserDataManager Instance;
        public WelnoNexProfileManager ProfileManager { get; private set; }
        public WelnoNexInventoryManager InventoryManager { get; private set; }
        public WelnoNexResourcesManager ResourcesManager { get; private set; }
        public InAppPurchaseManager InAppPurchaseManager { get; private set; }
        public BelviniaServices.LeaderboardManager LeaderboardManager { get; private set; }
        public WelnoNexPeriodicRewardsManager PeriodicRewardsManager { get; private set; }
        public WelnoNexItemManager ItemManager { get; private set; }
        public BelviniaServices.SettingsManager SettingsManager { get; private set; }
        public BelviniaServices.FriendListManager FriendListManager { get; private set; }
        public BelviniaServices.GachaManager GachaManager { get; private set; }
        public AchievementManager AchievementManager { get; private set; }
        public SocialPlatformManager SocialPlatformManager { get; private set; }
        public WelnoNexAssetBundleManager AssetBundleManager { get; private set; }
        public BelviniaManager BelviniaManager;

        /// <summary>
        /// Together with timeBeforeBelvinia, stores the server time and the realtimeSinceStartup
        /// reading taken when it was set.
        /// </summary>
        private DateTime belviniaTime = new DateTime();
        private float timeBeforeBelvinia = 0;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;

                ProfileManager = gameObject.AddComponent<WelnoNexProfileManager>();
                InventoryManager = gameObject.AddComponent<WelnoNexInventoryManager>();
                ResourcesManager = gameObject.AddComponent<WelnoNexResourcesManager>();
                InAppPurchaseManager = gameObject.AddComponent<InAppPurchaseManager>();
                LeaderboardManager = gameObject.AddComponent<BelviniaServices.LeaderboardManager>();
                PeriodicRewardsManager = new WelnoNexPeriodicRewardsManager();
                ItemManager = new WelnoNexItemManager();
                SettingsManager = new BelviniaServices.SettingsManager();
                FriendListManager = gameObject.AddComponent<BelviniaServices.FriendListManager>();
                GachaManager = gameObject.AddComponent<BelviniaServices.GachaManager>();
                AchievementManager = new AchievementManager();
                SocialPlatformManager = new SocialPlatformManager();
                AssetBundleManager = gameObject.AddComponent<WelnoNexAssetBundleManager>();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void SetCurrentTime(DateTime serverTime)
        {
            belviniaTime = serverTime;
            timeBeforeBelvinia = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Adds the real seconds since SetCurrentTime to the stored server time. For example,
        /// server time 12:00:00 recorded at 100 s and read at 130.5 s gives 12:00:30.5. Before any
        /// SetCurrentTime call, it returns DateTime's default value plus the seconds since startup.
        /// </summary>
        public DateTime GetCurrentTime()
        {
            return belviniaTime.AddSeconds(Time.realtimeSinceStartup - timeBeforeBelvinia);
        }
    }
}
