/*
 * Drives the shop scene's menus: a main shop menu and four sub-shops, one shown at a time and
 * tracked in currentMenu. Start hides every menu, opens the one named by the static InitialMenu,
 * then opens the racket shop if a saved flag asks for it. Animated switches play a button sound
 * and push a back-button entry that returns to the main menu. The Instantly variants swap menus
 * with no sound and no back entry. The base back action slides the whole group out and loads the
 * previous scene.
 */
using DG.Tweening;
using Selrolor.Belvinia.Logging;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class ShopSceneController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the latest instance so other code can call the public navigation
        /// methods.
        /// </summary>
        public static ShopSceneController Instance = null;

        [SerializeField] private Button cashShopButton;
        [SerializeField] private Button goldShopButton;
        [SerializeField] private Button racketShopButton;
        [SerializeField] private Button bagShopButton;

        [SerializeField] private MenuSlider shopMenu;
        [SerializeField] private MenuSlider cashShop;
        [SerializeField] private MenuSlider goldShop;
        [SerializeField] private MenuSlider racketShop;
        [SerializeField] private MenuSlider bagShop;

        [SerializeField] private Button hardCurrencyButton;
        [SerializeField] private Button softCurrencyButton;
        [SerializeField] private GroupSlider groupSlider;

        /// <summary>
        /// Static so it can be set before this scene loads; Start reads it to choose the first
        /// menu.
        /// </summary>
        public static ShopSceneMenu InitialMenu;
        /// <summary>
        /// Null until the first navigation call; every GoTo method checks it to decide between an
        /// instant first show and an animated switch.
        /// </summary>
        private MenuSlider currentMenu;

        private const float SLIDE_ANIMATION_TIME = 0.15f;

        private void Awake()
        {
            Instance = this;

            // Each listener added here is removed in OnDestroy.
            if (cashShopButton)
            {
                cashShopButton.onClick.AddListener(GoToCashShop);
            }

            if (goldShopButton)
            {
                goldShopButton.onClick.AddListener(GoToGoldShop);
            }

            if (racketShopButton)
            {
                racketShopButton.onClick.AddListener(GoToRacketShop);
            }

            if (bagShopButton)
            {
                bagShopButton.onClick.AddListener(GoToBagShop);
            }

            if (hardCurrencyButton)
            {
                hardCurrencyButton.onClick.AddListener(GoToGoldShopInstantly);
            }

            if (softCurrencyButton)
            {
                softCurrencyButton.onClick.AddListener(GoToCashShopInstantly);
            }
        }

        private void Start()
        {
            groupSlider.SlideIn();

            BackButtonManager.Instance.SetBaseBackAction(GoBack);

            // All menus start hidden so only the chosen one appears; since currentMenu is still
            // null, the switch below shows it instantly with no sound or back entry.
            shopMenu.HideInstantly();
            cashShop.HideInstantly();
            goldShop.HideInstantly();
            racketShop.HideInstantly();
            bagShop.HideInstantly();

            switch (InitialMenu)
            {
                case ShopSceneMenu.Main:
                    GoToShopMenu();
                    break;
                case ShopSceneMenu.Cash:
                    GoToCashShop();
                    break;
                case ShopSceneMenu.Gold:
                    GoToGoldShop();
                    break;
                case ShopSceneMenu.Racket:
                    GoToRacketShop();
                    break;
                case ShopSceneMenu.Bag:
                    GoToBagShop();
                    break;
                // An unrecognised value leaves every menu hidden and currentMenu null, unless the
                // racket flag below opens one.
                default:

                    Debug.LogError("Unknowm InitialMenu id: " + InitialMenu);
                    break;

            }

            // This runs after the initial menu is set, so unless the racket shop is already
            // current, it is reached by an animated switch with sound and a back entry.
            if (PlayerPrefsExtras.GetBool("NewRacketNotificationIsActive"))
            {
                GoToRacketShop();
            }
        }

        private void OnDestroy()
        {
            if (cashShopButton)
            {
                cashShopButton.onClick.RemoveListener(GoToCashShop);
            }

            if (goldShopButton)
            {
                goldShopButton.onClick.RemoveListener(GoToGoldShop);
            }

            if (racketShopButton)
            {
                racketShopButton.onClick.RemoveListener(GoToRacketShop);
            }

            if (bagShopButton)
            {
                bagShopButton.onClick.RemoveListener(GoToBagShop);
            }

            if (hardCurrencyButton)
            {
                hardCurrencyButton.onClick.RemoveListener(GoToGoldShopInstantly);
            }

            if (softCurrencyButton)
            {
                softCurrencyButton.onClick.RemoveListener(GoToCashShopInstantly);
            }
        }

        private void HideCurrentMenu(bool instantly = false)
        {
            // The caller reassigns currentMenu right after this returns, while the hide animation
            // is still running; the captured reference makes the completion deactivate the menu
            // that was hidden, not the new one. currentMenu must be non-null here.
            var previousMenu = currentMenu;
            if (instantly)
            {
                currentMenu.HideInstantly();
            }
            else
            {
                currentMenu.Hide(() => { previousMenu.gameObject.SetActive(false); });
            }
        }

        private void GoToShopMenu()
        {
            // The first show in the scene is instant, while switching from another menu animates;
            // unlike the sub-shops, the main menu pushes no back entry.
            if (!currentMenu)
            {
                shopMenu.ShowInstantly();
            }
            else if (currentMenu != shopMenu)
            {
                HideCurrentMenu();
                shopMenu.Show();
            }

            currentMenu = shopMenu;
        }

        public void GoToCashShop()
        {
            if (!currentMenu)
            {
                cashShop.ShowInstantly();
            }
            else if (currentMenu != cashShop)
            {
                MasterAudioHelper.PlayButtonSound();
                HideCurrentMenu();
                cashShop.Show();
                // Back then returns to the main shop menu; each animated switch between sub-shops
                // pushes another such entry.
                BackButtonManager.Instance.AddSubBackAction(GoToShopMenu);
            }

            currentMenu = cashShop;
        }

        public void GoToCashShopInstantly()
        {
            // Instant swap: hides any current menu without the deactivation callback used by the
            // animated hide, shows the cash shop even if it is already current, and adds no back
            // entry.
            if (currentMenu)
            {
                HideCurrentMenu(true);
            }

            cashShop.ShowInstantly();

            currentMenu = cashShop;
        }

        public void GoToGoldShop()
        {
            if (!currentMenu)
            {
                goldShop.ShowInstantly();
            }
            else if (currentMenu != goldShop)
            {
                MasterAudioHelper.PlayButtonSound();
                HideCurrentMenu();
                goldShop.Show();
                BackButtonManager.Instance.AddSubBackAction(GoToShopMenu);
            }

            currentMenu = goldShop;
        }

        public void GoToGoldShopInstantly()
        {
            // Same as GoToCashShopInstantly, but for the gold shop.
            if (currentMenu)
            {
                HideCurrentMenu(true);
            }

            goldShop.ShowInstantly();

            currentMenu = goldShop;

        }

        private void GoToRacketShop()
        {
            if (!currentMenu)
            {
                racketShop.ShowInstantly();
            }
            else if (currentMenu != racketShop)
            {
                MasterAudioHelper.PlayButtonSound();
                HideCurrentMenu();
                racketShop.Show();
                BackButtonManager.Instance.AddSubBackAction(GoToShopMenu);
            }

            currentMenu = racketShop;
        }

        private void GoToBagShop()
        {
            if (!currentMenu)
            {
                bagShop.ShowInstantly();
            }
            else if (currentMenu != bagShop)
            {
                MasterAudioHelper.PlayButtonSound();
                HideCurrentMenu();
                bagShop.Show();
                BackButtonManager.Instance.AddSubBackAction(GoToShopMenu);
            }

            currentMenu = bagShop;
        }

        private void GoBack()
        {
            // The scene load is deferred until the slide-out animation finishes.
            groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
