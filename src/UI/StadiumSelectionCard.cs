/*
 * Shows one stadium as a card in the selection carousel and starts a match there. Init copies the
 * stadium config into cached fields and labels, maps the surface string to an enum, loads the
 * image and tint colour, and locks the card unless PvP is unlocked. Pressing play checks the
 * soft-currency balance against the fee. If the balance covers it, the card fetches the court's
 * asset bundle through the downloader when one is named. It then slides the UI out, writes the
 * cached values to InOutGameExchangeLayer and loads the game scene. If not, a popup offers the
 * currency shop.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace Selrolor.WelnoNex.UI
{
    public class StadiumSelectionCard : LevelSelectionCard
    {
        [SerializeField] private Button playButton;
   
        [SerializeField] private TextMeshProUGUI stadiumName;
        [SerializeField] private Image image;
        [SerializeField] private TextMeshProUGUI xp;
        [SerializeField] private TextMeshProUGUI price;
        [SerializeField] private TextMeshProUGUI fee;
        [SerializeField] private TextMeshProUGUI playersOnline;
        [SerializeField] private TextMeshProUGUI numberOfGames;
        [SerializeField] private Image[] coloredElements;
        [SerializeField] private RectTransform priceContainer;
        [SerializeField] private GameObject cardLock;
        [SerializeField] private TextMeshProUGUI lockText;

        private CourtDownloader courtDownloader;
        private StadiumData stadiumData;
        private Sprite cachedStadiumImage;
        private uint cachedStadiumFee;

        private string cachedStadiumName = string.Empty;
        private string cachedStadiumId = string.Empty;
        private string cachedAssetBundle = string.Empty;
        /// <summary>
        /// Magenta stays only when Init is never called or the config colour is null. A failed
        /// parse still overwrites this field through the out argument.
        /// </summary>
        private Color cachedStadiumColor = Color.magenta;
        private int cachedNumberOfGames = 1;
        private CourtSurfaceType cachedSurfaceType = CourtSurfaceType.Clay;

        protected override void Awake()
        {
            base.Awake();
            playButton.onClick.AddListener(PlayInStadium);
            // Play stays off until CheckIfLocked, called from Init, sets the lock state.
            playButton.interactable = false;

            Sequence s = DOTween.Sequence();
            // Punches the price container's scale by 0.5 for 0.75 s, then waits a random 2 to 4 s.
            // The random 1 to 3 s start delay puts separate cards out of step.
            s.Append(priceContainer.DOPunchScale(new Vector3(0.5f, 0.5f), 0.75f, 5, 0.5f));
            s.AppendInterval(UnityEngine.Random.Range(2f, 4f));
            s.SetLoops(-1);
            s.SetDelay(UnityEngine.Random.Range(1f, 3f));
        }

        public void Init(StadiumData stadiumData, CourtDownloader courtDownloader)
        {
            this.courtDownloader = courtDownloader;
            this.stadiumData = stadiumData;

            cachedStadiumId = stadiumData.Id;
            // The displayed name is a localization lookup keyed by the stadium id.
            cachedStadiumName = I2.Loc.ScriptLocalization.Get(stadiumData.Id);
            cachedStadiumFee = stadiumData.Fee;
            cachedNumberOfGames = stadiumData.NumberOfGames;
            cachedAssetBundle = stadiumData.AssetBundle;

            stadiumName.text = cachedStadiumName;
            xp.text = stadiumData.XP.ToString("N0");
            price.text = stadiumData.Price.ToString("N0");
            fee.text = cachedStadiumFee.ToString("N0");
            numberOfGames.text = stadiumData.NumberOfGames.ToString();

            // Surface strings must match exactly, including case. Any other value logs an error
            // and falls back to Clay.
            switch (stadiumData.SurfaceType)
            {
                case "Clay":
                    cachedSurfaceType = CourtSurfaceType.Clay;
                    break;
                case "Grass":
                    cachedSurfaceType = CourtSurfaceType.Grass;
                    break;
                case "Hard":
                    cachedSurfaceType = CourtSurfaceType.Hard;
                    break;
                default:
                    Debug.LogError("Unknown surface type: " + stadiumData.SurfaceType);
                    cachedSurfaceType = CourtSurfaceType.Clay;
                    break;
            }

            CheckIfLocked();
            
            if (playersOnline != null)
            {
                // This figure is drawn at random between the config's minimum and maximum each
                // time Init runs, not read from any live count.
                playersOnline.text = UnityEngine.Random.Range(stadiumData.MinPlayersOnline, stadiumData.MaxPlayersOnline).ToString("N0");
            }
            
            // Loaded from the Resources path StadiumImages/<Image>. If it is missing, the prefab
            // sprite stays and cachedStadiumImage is null, which LoadStadium still passes on.
            cachedStadiumImage = Resources.Load<Sprite>("StadiumImages/" + stadiumData.Image);

            if (cachedStadiumImage != null)
            {
                image.sprite = cachedStadiumImage;
            }
            
            // The null check runs first, so a null colour string is never parsed. On a failed
            // parse, the element colours are left unchanged.
            if (stadiumData.Color != null && ColorUtility.TryParseHtmlString(stadiumData.Color, out cachedStadiumColor))
            {
                for (int i = 0; i < coloredElements.Length; i++)
                {
                    coloredElements[i].color = cachedStadiumColor;
                }
            }
        }

        private void CheckIfLocked()
        {
            if (IsPvpUnlocked.Check())
            {
                SetLockedState(false);
            }
            else
            {
                SetLockedState(true);
                // Set texts
                lockText.text = I2.Loc.ScriptLocalization.STADIUM_CARD_IS_LOCKED;
            }
        }
        
        private void SetLockedState(bool state)
        {
            cardLock.SetActive(state);
            playButton.interactable = !state;
        }

        /// <summary>
        /// Focus rewrites playButton.interactable, but a locked card's play button stays
        /// non-interactable; the lock overlay is set only in CheckIfLocked.
        /// </summary>
        public override void OnScrollFocus(bool state)
        {
            playButton.interactable = state && !cardLock.activeSelf;
            flipButton.interactable = state;
        }
        
        private void PlayInStadium()
        {
            MasterAudioHelper.PlayButtonSound();

            // The balance only has to reach the cached fee; an equal balance is enough.
            if (UserDataManager.Instance.InventoryManager.SoftCurrency >= cachedStadiumFee)
            {
                SetStadium();
            }
            else
            {
                // The popup's action opens the soft-currency shop.
                PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, I2.Loc.ScriptLocalization.STADIUM_SELECTION_CANT_PAY_FEE, I2.Loc.ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, LoadSoftCurrencyShop);
            }
        }
        private void SetStadium()
        {
            // A stadium with no asset bundle name loads at once. Otherwise loading waits for the
            // downloader's callback, which stores the bundle first.
            if (string.IsNullOrEmpty(cachedAssetBundle))
            {
                SlideOutAndLoadStadium();
            }
            else
            {
                courtDownloader.DownloadOrGetCourt(stadiumData, SetCourtBundle);
            }
        }

        private void SetCourtBundle(AssetBundle bundle)
        {
            InOutGameExchangeLayer.CourtAssetBundle = bundle;
            SlideOutAndLoadStadium();
        }

        private void LoadSoftCurrencyShop()
        {
            // Set before the scene load so the shop opens on the Cash menu.
            ShopSceneController.InitialMenu = ShopSceneMenu.Cash;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
        }

        private void SlideOutAndLoadStadium()
        {
            // Without a GroupSlider instance, the scene loads immediately and skips the slide-out.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadStadium);
            }
            else
            {
                LoadStadium();
            }
        }

        private void LoadStadium()
        {
            // Match settings are written to static fields of InOutGameExchangeLayer before the
            // scene load. The mode is fixed to offline versus AI, with no tutorial.
            InOutGameExchangeLayer.GameMode = WelnoNex.InGameMode.Matchmaking;
            InOutGameExchangeLayer.MatchmakingMode = WelnoNex.InGameMatchmakingMode.Offline_VersusAI;
            InOutGameExchangeLayer.MatchmakingStadiumColor = cachedStadiumColor;
            InOutGameExchangeLayer.MatchmakingStadiumSprite = cachedStadiumImage;
            InOutGameExchangeLayer.MatchmakingStadiumName = cachedStadiumName;
            InOutGameExchangeLayer.MatchmakingStadiumId = cachedStadiumId;
            InOutGameExchangeLayer.MatchmakingStadiumFee = cachedStadiumFee;
            InOutGameExchangeLayer.GamesNeededToWin = cachedNumberOfGames;
            InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
            InOutGameExchangeLayer.SurfaceType = cachedSurfaceType;

            // Loads by scene name through Unity's SceneManager, unlike LoadSoftCurrencyShop, which
            // goes through WelnoNexSceneManager.
            SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        }
    }
}
