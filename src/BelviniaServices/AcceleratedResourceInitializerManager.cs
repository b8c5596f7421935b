/*
 * Drives the second stage of startup. Start subscribes to the shared resources manager's
 * completion events. Initialize launches a coroutine that builds a ResourcesInitializer from
 * Registry services and waits for it. On success, the loaded data is handed to each
 * UserDataManager sub-manager, and then the resources manager is started with the file handles.
 * Its result comes back through the subscribed handlers: success is relayed as
 * InitializedAccelerateResourceManager, and failure shows a retry popup. Initialize must run after
 * Start, because resourcesManager is only assigned there.
 */
using System;
using System.Collections;
using UnityEngine;
using Selrolor.Belvinia.Services;
using Selrolor.WelnoNex.UI;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class AcceleratedResourceInitializerManager : MonoBehaviour
    {
        /// <summary>
        /// Raised once the resources manager reports success, not when ResourcesInitializer
        /// finishes; the null check means no subscriber is required.
        /// </summary>
        public Action InitializedAccelerateResourceManager;
        /// <summary>
        /// Raised only when ResourcesInitializer fails; a failure of the later resources-manager
        /// step shows a popup instead and does not raise this.
        /// </summary>
        public Action<Exception> FailedInitializeAcceleratedResourceManager;

        private WelnoNexResourcesManager resourcesManager;
        private ResourcesInitializer resourcesInitializer;
        private const int VERSION = 3;

        private void Start()
        {
            resourcesManager = UserDataManager.Instance.ResourcesManager;
            resourcesManager.InitializedResourcesManager += OnInitializedResourcesManager;
            resourcesManager.FailedResourcesManagerInitialization += OnFailedResourcesManagerInitialization;
        }

        private void OnDestroy()
        {
            // Unsubscribes so the resources manager no longer calls back into this destroyed
            // component.
            resourcesManager.InitializedResourcesManager -= OnInitializedResourcesManager;
            resourcesManager.FailedResourcesManagerInitialization -= OnFailedResourcesManagerInitialization;
        }

        public void Initialize()
        {
            StartCoroutine(InitializeResources());
        }

        private IEnumerator InitializeResources()
        {
            // A new initializer is created on each run, so calling Initialize again replaces the
            // previous one and its results.
            resourcesInitializer = new ResourcesInitializer(Registry.FileResourceRequestFactory, Registry.ExternalDownloadRequestFactory, Registry.ProtocolSerializer, Registry.PlatformURL.Scheme);
            yield return resourcesInitializer.Initialize(VERSION);

            if (resourcesInitializer.IsSuccessful)
            {
                UserDataManager userDataManager = UserDataManager.Instance;
                // Every sub-manager receives its part of the downloaded data before the resources
                // manager is started, so they are configured before the success event can be
                // relayed.
                userDataManager.InAppPurchaseManager.InitializePurchasing(resourcesInitializer.IAPPackages);
                userDataManager.ItemManager.InitializeItemManager(resourcesInitializer.Items, resourcesInitializer.ItemPackages);
                userDataManager.SettingsManager.InitializeSettingsManager(resourcesInitializer.Settings);
                userDataManager.PeriodicRewardsManager.InitializePeriodicRewardsManager(resourcesInitializer.PeriodicRewardConfigs);
                userDataManager.LeaderboardManager.InitializeLeaderboardManager(resourcesInitializer.LeaguesConfig);
                userDataManager.GachaManager.InitializeGachaManager(resourcesInitializer.GachaConfigs);
                userDataManager.AchievementManager.InitializeAchievementManager(resourcesInitializer.Achievements);
                userDataManager.AssetBundleManager.InitializeWelnoNexAssetBundleManager(resourcesInitializer.FileHandles);

                InitializeResourcesManager();
            }
            else
            {
                if (FailedInitializeAcceleratedResourceManager != null)
                {
                    FailedInitializeAcceleratedResourceManager(resourcesInitializer.Error);
                }
            }
        }

        private void InitializeResourcesManager()
        {
            resourcesManager.InitializeResourcesManager(resourcesInitializer.FileHandles);
        }

        private void OnInitializedResourcesManager()
        {
            if (InitializedAccelerateResourceManager != null)
            {
                InitializedAccelerateResourceManager();
            }
        }

        private void OnFailedResourcesManagerInitialization(Exception exception)
        {
            // Retry re-runs only InitializeResourcesManager with the file handles already held,
            // not the whole coroutine.
            PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, exception.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, InitializeResourcesManager);
        }
    }
}
