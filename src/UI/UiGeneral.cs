/*
 * Holds the shared screen widgets. A singleton GroupSlider slides a set of Slidable parts in or
 * out and fires one callback when the longest slide ends. A controller moves the top and bottom
 * bars on or off screen and mirrors profile changes. A currency display's buttons open the shop
 * behind a slide-out, and a back button defers to BackButtonManager. During a slide-out the slider
 * enables a blocker and turns the back button manager off until the longest slide finishes.
 */
namespace Selrolor.WelnoNex.UI {
	using System;
	using DG.Tweening;
	using Selrolor.WelnoNex.Entities.StoreEntities;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.SceneManagement;
	using UnityEngine.Events;
	using DarkTonic.MasterAudio;
	using Selrolor.Social.Clans;
	using Selrolor.Authentication.Services;

    public class GroupSlider : MonoBehaviour
    {
        /// <summary>
        /// Set by the most recent Awake and cleared in OnDestroy; callers check it for null and
        /// load scenes directly when no slider exists.
        /// </summary>
        public static GroupSlider Instance { get; private set; }

        [SerializeField] private Slidable[] slidableComponents;
		[SerializeField] private Image blocker;

        void Awake()
        {
            GroupSlider.Instance = this;
        }

        void OnDestroy()
        {
            GroupSlider.Instance = null;
        }

        /// <summary>
        /// Hides every part immediately, with no callback or sound.
        /// </summary>
        public void Hide()
        {
            for(int i = 0; i < this.slidableComponents.Length; i++)
            {
                this.slidableComponents[i].Hide();
            }
        }

        public virtual void SlideIn(Action callback = null)
        {
            // Finds the part with the longest slide-in, and only a strictly longer duration
            // replaces the pick. For durations 0.3, 0.5 and 0.5, index 1 is chosen; if all are 0,
            // index 0 is.
            float higherSlideInDuration = 0;
            int indexOfHigher = 0;

            for(int i = 0; i < this.slidableComponents.Length; i++)
            {
                this.slidableComponents[i].SlideIn();
                if(this.slidableComponents[i].GetSlideInDuration() > higherSlideInDuration)
                {
                    higherSlideInDuration = this.slidableComponents[i].GetSlideInDuration();
                    indexOfHigher = i;
                }
            }

            // With no parts, the callback runs at once and no sound plays.
            if(this.slidableComponents.Length == 0)
            {
                if(callback != null)
                {
                    callback();
                }
                return;
            }
            // Assing the callback to the longest duration component so it's only 
            // called once
            this.slidableComponents[indexOfHigher].Callback += callback;

            // MasterAudio has no support for new UI raycasting system
            MasterAudioHelper.PlayScreenTransitionSound();
        }

        /// <summary>
        /// Works like SlideIn but first enables the blocker and turns off the back button manager;
        /// CompleteSlideOut restores both before the caller's callback runs.
        /// </summary>
        public virtual void SlideOut(Action callback = null)
        {
            // Manage blockers
            if(this.slidableComponents.Length > 0)
            {
                this.blocker.enabled = true;
                BackButtonManager.Instance.active = false;
            }

            float higherSlideOutDuration = 0;
            int indexOfHigher = 0;

            for(int i = 0; i < this.slidableComponents.Length; i++)
            {
                this.slidableComponents[i].SlideOut();
                if(this.slidableComponents[i].GetSlideOutDuration() > higherSlideOutDuration)
                {
                    higherSlideOutDuration = this.slidableComponents[i].GetSlideOutDuration();
                    indexOfHigher = i;
                }
            }

            // Manage callback
            if(this.slidableComponents.Length == 0)
            {
                if(callback != null)
                {
                    callback();
                }
                return;
            }
            var slidableComponent = this.slidableComponents[indexOfHigher];
            // Hooks the longest slide-out, so the blocker is released and the callback runs once,
            // after that part's slide ends.
            slidableComponent.Callback += () => this.CompleteSlideOut(callback);

            MasterAudioHelper.PlayScreenTransitionSound();
        }

        private void CompleteSlideOut(Action callback)
        {
            this.blocker.enabled = false;
            BackButtonManager.Instance.active = true;

            if(callback != null)
            {
                callback();
            }
        }
    }

	public class InformationBarsController : MonoBehaviour
	{
		[SerializeField] private ProfileUI profile;
		[SerializeField] private RectTransform topBar;
		[SerializeField] private RectTransform bottomBar;

        /// <summary>
        /// Seconds taken by the animated show and hide tweens.
        /// </summary>
        private const float BAR_ANIMATION_TIME = 0.3f;

		/// <summary>
		/// Fills the profile once, then follows later profile updates; OnDestroy removes the
		/// handler under the same guard.
		/// </summary>
		void Start()
		{
			if(UserDataManager.Instance && UserDataManager.Instance.ProfileManager)
			{
				this.profile.UpdateProfileData(UserDataManager.Instance.ProfileManager.UserProfile);
				UserDataManager.Instance.ProfileManager.UserProfileUpdated += this.UpdateProfileData;
			}
		}

		void OnDestroy()
		{
			if(UserDataManager.Instance && UserDataManager.Instance.ProfileManager)
			{
				UserDataManager.Instance.ProfileManager.UserProfileUpdated -= this.UpdateProfileData;
			}
		}

		/// <summary>
		/// Shown bars sit at anchored position zero; the instant path resets both axes, while the
		/// tween moves only Y.
		/// </summary>
		public void ShowTopBar(bool instantly)
		{
            if(instantly)
            {
                this.topBar.anchoredPosition = Vector2.zero;
            }
            else
            {
                this.topBar.DOAnchorPosY(0, BAR_ANIMATION_TIME);
            }
		}

		public void ShowBottomBar(bool instantly)
        {
            if(instantly)
            {
                this.bottomBar.anchoredPosition = Vector2.zero;
            }
            else
            {
                this.bottomBar.DOAnchorPosY(0, BAR_ANIMATION_TIME);
            }
		}

		/// <summary>
		/// Hidden bars are pushed off screen by their own height, up for the top bar and down for
		/// the bottom one, so a bottom bar 120 high ends at y -120.
		/// </summary>
		public void HideTopBar(bool instantly)
        {
            if(instantly)
            {
                this.topBar.anchoredPosition = new Vector2(0, this.topBar.sizeDelta.y);
            }
            else
            {
                this.topBar.DOAnchorPosY(this.topBar.sizeDelta.y, BAR_ANIMATION_TIME);
            }
		}

		public void HideBottomBar(bool instantly)
        {
            if(instantly)
            {
                this.bottomBar.anchoredPosition = new Vector2(0, -this.bottomBar.sizeDelta.y);
            }
            else
            {
                this.bottomBar.DOAnchorPosY(-this.bottomBar.sizeDelta.y, BAR_ANIMATION_TIME);
            }
		}

		private void UpdateProfileData(WelnoNexProfileData profileData)
		{
			if(this.profile)
			{
				this.profile.UpdateProfileData(profileData);
			}
		}
	}

	public class InventoryCurrencyUI : MonoBehaviour, IUpdateCurrencyUI
	{
		[SerializeField] private AnimatedCurrencyText softCurrencyAmount;
		[SerializeField] private AnimatedCurrencyText hardCurrencyAmount;
		[SerializeField] private Button softCurrencyButton;
		[SerializeField] private Button hardCurrencyButton;

		/// <summary>
		/// The first fill is instant; later inventory changes arrive through InventoryUpdated and
		/// animate.
		/// </summary>
		void Start() {
			if(this.softCurrencyButton) {
				this.softCurrencyButton.onClick.AddListener(this.GoToCashShop);
			}
			if(this.hardCurrencyButton) {
				this.hardCurrencyButton.onClick.AddListener(this.GoToGoldShop);
			}

			this.UpdateInventoryData(true);

			if(UserDataManager.Instance && UserDataManager.Instance.InventoryManager) {
				UserDataManager.Instance.InventoryManager.InventoryUpdated += this.UpdateInventoryDataAnimated;
			}
		}

		void OnDestroy() {
			if(UserDataManager.Instance && UserDataManager.Instance.InventoryManager) {
				UserDataManager.Instance.InventoryManager.InventoryUpdated -= this.UpdateInventoryDataAnimated;
			}
			if(this.softCurrencyButton) {
				this.softCurrencyButton.onClick.RemoveListener(this.GoToCashShop);
			}
			if(this.hardCurrencyButton) {
				this.hardCurrencyButton.onClick.RemoveListener(this.GoToGoldShop);
			}
		}

		private void UpdateInventoryDataAnimated() {
			this.UpdateInventoryData(false);
		}

		/// <summary>
		/// Does nothing until the inventory manager exists and reports Initialized, leaving the
		/// texts as they were.
		/// </summary>
		private void UpdateInventoryData(bool instantly)
		{
			if(UserDataManager.Instance && UserDataManager.Instance.InventoryManager && UserDataManager.Instance.InventoryManager.Initialized)
			{
				this.softCurrencyAmount.SetValue(UserDataManager.Instance.InventoryManager.SoftCurrency, instantly);
				this.hardCurrencyAmount.SetValue(UserDataManager.Instance.InventoryManager.HardCurrency, instantly);
			}
		}

		/// <summary>
		/// Ignored when the shop scene is already active; otherwise the screen slides out first
		/// when a slider exists.
		/// </summary>
		private void GoToCashShop()
		{
			MasterAudioHelper.PlayButtonSound();
			if(SceneManager.GetActiveScene().name != RGScenes.OutGameMainShopScene.name)
			{
                if(GroupSlider.Instance != null)
                {
                    GroupSlider.Instance.SlideOut(this.LoadCashShop);
                }
                else
                {
                    this.LoadCashShop();
                }
			}
		}
		private void LoadCashShop()
		{
			// The menu choice is stored in a static field before loading, so it outlives this
			// scene.
			ShopSceneController.InitialMenu = ShopSceneMenu.Cash;
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
		}

		private void GoToGoldShop()
		{
			MasterAudioHelper.PlayButtonSound();
			if(SceneManager.GetActiveScene().name != RGScenes.OutGameMainShopScene.name)
			{
				if(GroupSlider.Instance != null)
				{
					GroupSlider.Instance.SlideOut(this.LoadGoldShop);
				}
				else
				{
					this.LoadGoldShop();
				}
			}
		}
		private void LoadGoldShop()
		{
			ShopSceneController.InitialMenu = ShopSceneMenu.Gold;
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
		}

		public void RemoveClanCostOnTheCurrencyUI() {
			UserDataManager.Instance.InventoryManager.RemoveLocalItem("HardCurrency", 100u);
		}
	}

	public class BackButton : MonoBehaviour
	{
		[SerializeField] private Button button;

		void Start()
		{
			if(this.button)
			{
				this.button.onClick.AddListener(this.GoBack);
			}
		}

		void OnDestroy()
		{
			if(this.button)
			{
				this.button.onClick.RemoveListener(this.GoBack);
			}
		}

		/// <summary>
		/// Plays the button sound and runs the manager's last action only when a BackButtonManager
		/// exists; otherwise the click does nothing.
		/// </summary>
		private void GoBack()
		{
			if(BackButtonManager.Instance)
			{
				MasterAudioHelper.PlayButtonSound();
				BackButtonManager.Instance.UseLastAction();
			}
		}
	}
}
