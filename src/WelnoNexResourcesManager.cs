/*
 * Sets up game resources from a list of file handlers in two steps. First it synchronously builds
 * a map from customization item labels to their paths. Then it starts a coroutine that walks the
 * handlers in list order, downloading each recognised config as text and parsing it, and loading
 * the current platform's icon and popup asset bundles. The first download that fails is reported
 * through FailedInitialization and stops the walk. Otherwise FinishInitialization is called after
 * every handler has been visited. Configs and bundles therefore fill in gradually while
 * CustomizationItems is complete before the coroutine starts.
 */
using System.Collections;
using System.Collections.Generic;
using Selrolor.WelnoNex.Minigames;
using UnityEngine;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.Belvinia.Entities;
using System;
using Selrolor.Belvinia;

namespace Selrolor.WelnoNex
{
    public class WelnoNexResourcesManager : ResourcesManager
    {
        private const string CONFIG_DIRECTORY = "Configs/";
        private const string CONFIG_LOCALIZATION = "Localization";
        /// <summary>
        /// Each config constant is compared for exact equality with FileHandler.Label, and a
        /// handler whose label matches none of them is skipped.
        /// </summary>
        private const string CONFIG_STADIUMS = "StadiumsSinceUsOpen";
        private const string CONFIG_TOURNAMENTS = "Tournaments";
        private const string CONFIG_REWARDEDVIDEOS = "RewardedVideos";
        private const string CONFIG_FACEBOOKREWARDS = "FacebookRewards";
        private const string CONFIG_LEVELS = "Levels";
        private const string CONFIG_MINIGAME = "RacketMinigame";
        private const string CONFIG_SOLO_MODE = "SoloModeStages";

        /// <summary>
        /// DownloadResources picks one name from each pair according to Application.platform.
        /// </summary>
        private const string CUSTOMIZATION_ICONS_BUNDLE_ANDROID = "CustomizationIconsBundleAndroid";
        private const string CUSTOMIZATION_ICONS_BUNDLE_IOS = "CustomizationIconsBundleIOS";

        private const string PROMOTIONAL_POPUPS_BUNDLE_ANDROID = "PromotionalPopupsBundleAndroid";
        private const string PROMOTIONAL_POPUPS_BUNDLE_IOS = "PromotionalPopupsBundleIOS";

        /// <summary>
        /// These flags are set only after a successful bundle load, so a later handler with the
        /// same bundle label is skipped. They are never cleared, so a second initialization on this
        /// instance does not reload the bundles.
        /// </summary>
        private bool downloadedCustomizationIconsBundle;
        private bool downloadedPromotionalPopupsBundle;

        public StadiumsConfig StadiumsConfig { get; private set; }
        public TournamentConfig TournamentsConfig { get; private set; }
        public RewardedVideosConfig RewardedVideosConfig { get; private set; }
        public FacebookRewardsConfig FacebookRewardsConfig { get; private set; }
        public LevelsConfig LevelsConfig { get; private set; }
        public RacketMinigameRewardProvider RacketMinigameRewards { get; private set; }
        public SoloModeConfig SoloModeConfig { get; private set; }
        public AssetBundle CustomizationIconsBundle { get; private set; }
        public AssetBundle PromotionalPopupsBundle { get; private set; }
        /// <summary>
        /// Maps each customization handler's Label to its Path.
        /// </summary>
        public Dictionary<string, string> CustomizationItems { get; private set; }
        public Dictionary<string, FileHandler> CourtBundles { get; private set; }

        public WelnoNexResourcesManager()
        {
        }

        /// <summary>
        /// LoadCustomizationItems runs before the coroutine starts, so the map is already filled
        /// when DownloadResources first runs, up to its first yield inside StartCoroutine. A throw
        /// from it prevents the downloads from starting.
        /// </summary>
        public void InitializeResourcesManager(List<FileHandler> fileHandlers)
        {
            LoadCustomizationItems(fileHandlers);
            StartCoroutine(DownloadResources(fileHandlers));
        }

        private void LoadCustomizationItems(List<FileHandler> fileHandlers)
        {
            // A new dictionary is created on every call, so entries from an earlier initialization
            // are dropped.
            CustomizationItems = new Dictionary<string, string>();

            foreach (var handler in fileHandlers)
            {
                IDictionary<string, object> props = handler.Properties;

                object typeProp;
                // A handler is skipped when it has no Properties, has no "type" key, or has a type
                // that is not exactly the string "customization_item". The as cast yields null for
                // a non-string value, and that null never equals the literal.
                if (props != null && props.TryGetValue("type", out typeProp)
                    && string.Equals(typeProp as string, "customization_item"))
                {
                    // Dictionary.Add throws ArgumentException if two customization handlers share
                    // a label.
                    CustomizationItems.Add(handler.Label, handler.Path);
                }
            }
        }

        private IEnumerator DownloadResources(List<FileHandler> fileHandlers)
        {
            // On platforms other than Android and iOS both names stay empty.
            var CustomizationIconsBundleName = string.Empty;
            var PromotionalPopupsBundleName = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                CustomizationIconsBundleName = CUSTOMIZATION_ICONS_BUNDLE_ANDROID;
                PromotionalPopupsBundleName = PROMOTIONAL_POPUPS_BUNDLE_ANDROID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                CustomizationIconsBundleName = CUSTOMIZATION_ICONS_BUNDLE_IOS;
                PromotionalPopupsBundleName = PROMOTIONAL_POPUPS_BUNDLE_IOS;
            }

            // Handlers are processed one after another, and each download finishes before the next
            // handler is checked. A later handler with an already handled config label overwrites
            // the earlier result.
            foreach (var handler in fileHandlers)
            {
                if (handler.Label == CONFIG_STADIUMS)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    // Yielding the nested IEnumerator suspends this coroutine until
                    // DownloadTextResource has finished, so the error and Content checked next are
                    // final.
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        // JsonUtility.FromJson builds a new object, and any field missing from the
                        // JSON keeps its default value.
                        this.StadiumsConfig = JsonUtility.FromJson<StadiumsConfig>(flow.Content);
                    }
                    else
                    {
                        // After yield break no later handler is visited and FinishInitialization
                        // is not called, although configs parsed before the failure stay assigned.
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CONFIG_TOURNAMENTS)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        this.TournamentsConfig = JsonUtility.FromJson<TournamentConfig>(flow.Content);
                    }
                    else
                    {
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CONFIG_REWARDEDVIDEOS)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        this.RewardedVideosConfig = JsonUtility.FromJson<RewardedVideosConfig>(flow.Content);
                    }
                    else
                    {
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CONFIG_FACEBOOKREWARDS)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        this.FacebookRewardsConfig = JsonUtility.FromJson<FacebookRewardsConfig>(flow.Content);
                    }
                    else
                    {
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CONFIG_LEVELS)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        this.LevelsConfig = JsonUtility.FromJson<LevelsConfig>(flow.Content);
                    }
                    else
                    {
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CONFIG_MINIGAME)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        RacketMinigameRewards = JsonUtility.FromJson<RacketMinigameRewardProvider>(flow.Content);
                    }
                    else
                    {
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CONFIG_SOLO_MODE)
                {
                    DownloadTextResourceFlow flow = new DownloadTextResourceFlow();
                    yield return flow.DownloadTextResource(handler);

                    if (flow.DownloadTextResourceError == null)
                    {
                        // This config is parsed by SoloModeConfig.FromJson and not by JsonUtility.
                        this.SoloModeConfig = SoloModeConfig.FromJson(flow.Content);
                    }
                    else
                    {
                        FailedInitialization(flow.DownloadTextResourceError);
                        yield break;
                    }
                }

                if (handler.Label == CustomizationIconsBundleName && !downloadedCustomizationIconsBundle)
                {
                    GetAssetBundleFlow flow = new GetAssetBundleFlow();
                    // The second argument to GetAssetBundle is passed as null.
                    yield return flow.GetAssetBundle(handler, null);

                    if (flow.GetAssetBundleError == null)
                    {
                        downloadedCustomizationIconsBundle = true;
                        CustomizationIconsBundle = flow.Bundle;
                    }
                    else
                    {
                        // GetAssetBundleError is handed to the Exception constructor as the
                        // message, so the failure path receives an Exception just as the
                        // text-config branches do.
                        FailedInitialization(new Exception(flow.GetAssetBundleError));
                        yield break;
                    }
                }

                if (handler.Label == PromotionalPopupsBundleName && !downloadedPromotionalPopupsBundle)
                {
                    GetAssetBundleFlow flow = new GetAssetBundleFlow();
                    yield return flow.GetAssetBundle(handler, null);

                    if (flow.GetAssetBundleError == null)
                    {
                        // The flag is set together with the bundle, so a handler with the same
                        // bundle label later in the list cannot replace it.
                        downloadedPromotionalPopupsBundle = true;
                        PromotionalPopupsBundle = flow.Bundle;
                    }
                    else
                    {
                        FailedInitialization(new Exception(flow.GetAssetBundleError));
                        yield break;
                    }
                }
            }

            // This is reached only when no download failed. A list with no matching labels still
            // finishes here, with the corresponding properties left null.
            FinishInitialization();
        }
    }
}
