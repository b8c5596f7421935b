/*
 * Handles the saga map's player actions: opening a level's popup, starting a level, and selling
 * energy. PlayLevel needs hearts or infinite energy. It then writes the level's mode, stadium,
 * opponent and outfit into the static InOutGameExchangeLayer and loads the in-game scene. When the
 * stadium names an asset bundle, it first fetches the court bundle through CourtDownloader. Energy
 * can be bought in two ways: a hard-currency refill through the inventory manager's RemoveItem
 * callbacks, or an in-app purchase whose result arrives through purchase events subscribed while
 * the component is enabled. Each purchase path shows a loading popup, and its callbacks hide it.
 */
using System;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.SagaMap.DataStructures;
using Selrolor.WelnoNex.SagaMap.Entities;
using Selrolor.WelnoNex.SagaMap.UIMasters;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using LevelInfo = Selrolor.WelnoNex.SagaMap.DataStructures.LevelInfo;

namespace Selrolor.WelnoNex.SagaMap
{
    [RequireComponent(typeof(ISagaMapDataProvider))]
    public class SagaMapWelnoNexEventHandler : MonoBehaviour, ISagaMapEventHandler
    {
        [SerializeField]
        private LevelPointPopupMaster levelPointPopup;
        [SerializeField]
        private HeartsPopupMaster heartsPopup;

        [SerializeField]
        private CourtDownloader courtDownloader;

        /// <summary>
        /// Looked up on this GameObject in Awake. OpenLevelPopup and PlayLevel log an error or skip
        /// their work when it is null.
        /// </summary>
        private ISagaMapDataProvider dataProvider;

        private void Awake()
        {
            dataProvider = GetComponent<ISagaMapDataProvider>();
        }

        /// <summary>
        /// Subscribes only if the purchase manager exists at enable time. If the manager appears
        /// later, purchase results are not observed until the next enable.
        /// </summary>
        private void OnEnable()
        {
            if (UserDataManager.Instance.InAppPurchaseManager != null)
            {
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased += ItemPurchased;
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed += ItemPurchaseFailed;
            }
        }

        private void OnDisable()
        {
            if (UserDataManager.Instance.InAppPurchaseManager != null)
            {
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased -= ItemPurchased;
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed -= ItemPurchaseFailed;
            }
        }

        /// <summary>
        /// Shows the level popup at high priority and fills it with the level plus the provider's
        /// current time, player name and userpic. A missing popup prefab or provider is only
        /// logged.
        /// </summary>
        public void OpenLevelPopup(LevelInfo levelInfo)
        {
            if (levelPointPopup != null)
            {
                if (dataProvider != null)
                {
                    var popup = PopupManager.Instance.ShowCustomPopup<LevelPointPopupMaster>(levelPointPopup, PopupManager.PopupPriority.High);
                    popup.Setup(levelInfo, dataProvider.GetCurrentTime(), dataProvider.GetPlayerName(), dataProvider.GetPlayerUserpicSprite());
                }
                else
                {
                    Debug.LogError("dataProvider is null!", this);
                }
            }
            else
            {
                Debug.LogError("LevelPointPopup must be not null!", this);
            }
        }

        public void PlayLevel(LevelInfo levelInfo)
        {
            // Written before any checks, so it changes even when the level does not start.
            InOutGameExchangeLayer.soloModeRequestedPlayerMode = levelInfo.requestedPlayerMode;
            if (dataProvider != null)
            {
                // With no hearts and no infinite energy, the level does not start and the hearts
                // popup opens instead.
                if (dataProvider.GetTargetHeartsNum() > 0 || dataProvider.GetInfiniteHeartsState())
                {
                    // A level with a tutorial mode runs as a tutorial game. Any other level runs
                    // in solo mode, which is the mode SagaEnergyController watches to spend
                    // energy.
                    if (levelInfo.tutorialMode != InGameTutorialMode.None)
                    {
                        InOutGameExchangeLayer.GameMode = InGameMode.Tutorial;
                        InOutGameExchangeLayer.TutorialMode = levelInfo.tutorialMode;
                    }
                    else
                    {
                        InOutGameExchangeLayer.GameMode = InGameMode.SoloMode;
                        InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
                    }

                    StadiumData stadiumData;

                    // The level's Court value is used as the stadium id. An unknown id logs an
                    // error and nothing starts.
                    if (UserDataManager.Instance.ResourcesManager.StadiumsConfig.TryGetStadiumById(levelInfo.Court, out stadiumData))
                    {
                        // Resources.Load returns null when no sprite exists at that path, and that
                        // null is passed on as the stadium sprite.
                        var stadiumSprite = Resources.Load<Sprite>("StadiumImages/" + stadiumData.Image);
                        // Magenta remains the background only when the stadium has no Color
                        // string.
                        Color backgroundColor = Color.magenta;
                        if (stadiumData.Color != null)
                        {
                            ColorUtility.TryParseHtmlString(stadiumData.Color, out backgroundColor);
                        }

                        CourtSurfaceType surfaceType = CourtSurfaceType.None;

                        // Surface names must match exactly. For example, "clay" in lowercase hits
                        // the default case, which logs an error and falls back to Clay.
                        switch (stadiumData.SurfaceType)
                        {
                            case "Clay": surfaceType = CourtSurfaceType.Clay; break;
                            case "Grass": surfaceType = CourtSurfaceType.Grass; break;
                            case "Hard": surfaceType = CourtSurfaceType.Hard; break;
                            default: Debug.LogError("Unknown surface type: " + stadiumData.SurfaceType); surfaceType = CourtSurfaceType.Clay; break;
                        }

                        // All match settings go into the static exchange layer before either
                        // scene-load path below runs.
                        InOutGameExchangeLayer.SagaMapLevelIndex = levelInfo.LevelIndex;
                        InOutGameExchangeLayer.MatchmakingMode = InGameMatchmakingMode.Offline_VersusAI;
                        InOutGameExchangeLayer.MatchmakingStadiumColor = backgroundColor;
                        InOutGameExchangeLayer.MatchmakingStadiumSprite = stadiumSprite;
                        InOutGameExchangeLayer.MatchmakingStadiumName = I2.Loc.ScriptLocalization.Get(stadiumData.Id);
                        InOutGameExchangeLayer.MatchmakingStadiumId = stadiumData.Id;
                        InOutGameExchangeLayer.GamesNeededToWin = levelInfo.Games;
                        InOutGameExchangeLayer.SurfaceType = surfaceType;
                        InOutGameExchangeLayer.SoloMode_AI = levelInfo.Difficulty;
                        InOutGameExchangeLayer.SoloMode_OpponentName = levelInfo.opponentName;
                        InOutGameExchangeLayer.SoloMode_OpponentAvatar = levelInfo.opponentAvatar;
                        InOutGameExchangeLayer.SoloMode_OpponentCountryLocale = levelInfo.countryLocale;
                        InOutGameExchangeLayer.SoloModo_CustomizationHairMale = levelInfo.customizationHair;
                        InOutGameExchangeLayer.SoloModo_CustomizationHatMale = levelInfo.customizationHat;
                        InOutGameExchangeLayer.SoloModo_CustomizationShirtMale = levelInfo.customizationShirt;
                        InOutGameExchangeLayer.SoloModo_CustomizationShoesMale = levelInfo.customizationShoes;
                        InOutGameExchangeLayer.SoloModo_CustomizationSkin = levelInfo.customizationSkin;
                        InOutGameExchangeLayer.SoloModo_CustomizationTrousersMale = levelInfo.customizationTrousers;
                        InOutGameExchangeLayer.SoloModo_CustomizationWristbandsMale = levelInfo.customizationWristband;
                        InOutGameExchangeLayer.SoloModo_CustomizationRacket = levelInfo.customizationRacket;
                        // A stadium without an asset bundle name loads the scene at once.
                        // Otherwise the downloader calls SetCourtBundle, which stores the bundle
                        // and then loads the scene.
                        if (string.IsNullOrEmpty(stadiumData.AssetBundle))
                        {
                            LoadIngame();
                        }
                        else if (courtDownloader != null)
                        {
                            courtDownloader.DownloadOrGetCourt(stadiumData, SetCourtBundle);
                        }
                        else
                        {
                            Debug.LogError("CourtDownloader must be not null!", this);
                        }
                    }
                    else
                    {
                        Debug.LogError("Court with name {0} is not valid!", this);
                    }
                }
                else
                {
                    OpenHeartsPopup();
                }
            }
        }

        /// <summary>
        /// Shows the hearts popup at high priority. With no popup prefab assigned, it only logs an
        /// error.
        /// </summary>
        public void OpenHeartsPopup()
        {
            if (heartsPopup != null)
            {
                PopupManager.Instance.ShowCustomPopup<HeartsPopupMaster>(heartsPopup, PopupManager.PopupPriority.High);
            }
            else
            {
                Debug.LogError("HeartsPopup must be not null!", this);
            }
        }

        public void BuyRefill()
        {
            // Must stay equal to the 10 that HeartsPopup shows as the refill price.
            var price = 10u;

            // When the inventory manager is missing or holds fewer than 10 hard currency, the call
            // does nothing and shows no popup or message.
            if (UserDataManager.Instance.InventoryManager != null && UserDataManager.Instance.InventoryManager.GetItemQuantity(CurrencyHelper.HardCurrency) >= price)
            {
                PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
                // The loading popup stays up until RemoveItem reports back, and both callbacks
                // hide it.
                UserDataManager.Instance.InventoryManager.RemoveItem(CurrencyHelper.HardCurrency, price, BuyRefillSuccess, BuyRefillError);
            }
        }

        /// <summary>
        /// After the currency is removed, energy is set to 20, the value HeartsPopup treats as
        /// full.
        /// </summary>
        private void BuyRefillSuccess()
        {
            PopupManager.Instance.HideLoadingPopup();
            if (UserDataManager.Instance.ProfileManager.UserProfile != null)
            {
                UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergy = 20;
                UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergyUseTime = DateTime.MinValue;
            }
        }

        /// <summary>
        /// On failure, energy is not changed. The popup is hidden and the exception is logged.
        /// </summary>
        private void BuyRefillError(Exception error)
        {
            PopupManager.Instance.HideLoadingPopup();
            Debug.LogError(error);
        }

        /// <summary>
        /// Starts the infinite-energy purchase. The label here must equal the one ItemPurchased
        /// compares against, or a completed purchase grants nothing.
        /// </summary>
        public void DisplayInfiniteEnergyIAP()
        {
            string label = "saga_infinite_energy";
            Product product;

            // If the manager or the product for that label is missing, nothing is shown and no
            // purchase starts.
            if (UserDataManager.Instance.InAppPurchaseManager != null && UserDataManager.Instance.InAppPurchaseManager.TryGetProductFromPackage(label, out product))
            {
                PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
                UserDataManager.Instance.InAppPurchaseManager.BuyProductID(product.definition.id);
            }
        }

        /// <summary>
        /// Any successful purchase hides the loading popup, but only the infinite-energy package
        /// grants energy.
        /// </summary>
        private void ItemPurchased(IAPPackage package)
        {
            PopupManager.Instance.HideLoadingPopup();
            if (package.Label == "saga_infinite_energy")
            {
                GrantInfiniteEnergy();
            }
        }

        /// <summary>
        /// The error text is not used; a failure just removes the loading popup.
        /// </summary>
        private void ItemPurchaseFailed(string error)
        {
            PopupManager.Instance.HideLoadingPopup();
        }

        /// <summary>
        /// Records the current time as the infinite-energy start time and fills energy to 20,
        /// setting energy and use time to the same values a refill does.
        /// </summary>
        private void GrantInfiniteEnergy()
        {
            UserDataManager.Instance.ProfileManager.UserProfile.SagaMapInfiniteEnergyTime = UserDataManager.Instance.GetCurrentTime();
            UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergy = 20;
            UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergyUseTime = DateTime.MinValue;
        }

        /// <summary>
        /// Callback from DownloadOrGetCourt. The bundle is stored before the scene load so it is
        /// already set when loading begins.
        /// </summary>
        private void SetCourtBundle(AssetBundle bundle)
        {
            InOutGameExchangeLayer.CourtAssetBundle = bundle;
            LoadIngame();
        }

        /// <summary>
        /// Loads the in-game scene by the name held in RGScenes, replacing the current scene in
        /// single mode.
        /// </summary>
        private void LoadIngame()
        {
            SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        }
    }
}
