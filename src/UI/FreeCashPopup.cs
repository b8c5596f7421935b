/*
 * Popup for the hourly free-cash reward: it slides in, shows the first configured reward amount,
 * and switches between a ready view and a waiting view with a countdown. Init must run before
 * Start, because Start and Update read the reward button passed in. Claiming runs the caller's
 * callback, while closing only slides the popup out; both remove the back action added in Start.
 */
using I2.Loc;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class FreeCashPopup : BasePopup
	{
		#region Callbacks
		public Action ClaimedReward;
		#endregion

		#region Fields
		[SerializeField]
		private Button closeButton = null;

		[SerializeField]
		private Button claimButton = null;

		[SerializeField]
		private TMPro.TextMeshProUGUI rewardAmount = null;

        [SerializeField]
        private Image rewardIcon = null;

		[SerializeField]
		private LocalizationParamsManager waitTimeParam = null;

		[SerializeField]
		private GameObject waiting = null;

		[SerializeField]
		private GameObject ready = null;

		[SerializeField]
		private GameObject facebookButton = null;

		[SerializeField]
		private MenuSlider slider = null;

		/// <summary>
		/// True while the ready view is shown; Update counts down only while it is false.
		/// </summary>
		private bool waitingToCollect;

		private HourlyRewardButton hourlyRewardButton;
        #endregion

        #region Constructors and finalizers
        private void Awake()
        {
		}
		#endregion

		#region Unity methods
		private void Start()
		{
			slider.HideInstantly();
			slider.Show();

			var pair = UserDataManager.Instance.PeriodicRewardsManager.HourlyRewardConfig.Items.First();
			// N0 prints the amount with group separators and no decimals, e.g. 1500 as 1,500 in
			// English cultures.
			rewardAmount.text = pair.Value.ToString("N0");

			// With a stored reset time, availability comes from the reward button.
			if (UserDataManager.Instance.ProfileManager.UserProfile.Profile.Properties.ContainsKey("HourlyRewardResetTime"))
			{
				if (hourlyRewardButton.IsRewardAvailable())
				{
					SetAvailableState(true);
				}
				else
				{
					SetAvailableState(false);
				}
			}
			else
			{
				// First time the player can get the hourly reward
				SetAvailableState(true);
			}

			facebookButton.SetActive(!FacebookManager.IsLoggedIn());

            BackButtonManager.Instance.AddSubBackAction(DestroyPopup);
		}

		private void OnEnable()
		{
			if (closeButton)
			{
				closeButton.onClick.AddListener(ClosePopup);
			}

			if (claimButton)
			{
				claimButton.onClick.AddListener(ClaimHourlyReward);
			}

			// Static event, so it is removed again in OnDisable to stop calls into a disabled
			// popup.
			FacebookManager.OnLoggedIn += OnFacebookLogin;
		}

		private void OnDisable()
		{
			if (closeButton)
			{
				closeButton.onClick.RemoveListener(ClosePopup);
			}

			if (claimButton)
			{
				claimButton.onClick.RemoveListener(ClaimHourlyReward);
			}

			FacebookManager.OnLoggedIn -= OnFacebookLogin;
		}

		private void Update()
		{
			if (!waitingToCollect)
			{
				TimeSpan timeLeft = hourlyRewardButton.ResetTime - UserDataManager.Instance.GetCurrentTime();
				// Negative spans are clamped to zero and the ticks are printed as a time of day,
				// so only minutes and seconds appear, e.g. 4 min 7 s left reads 04m 07s.
				waitTimeParam.SetParameterValue("REMAINING", new DateTime(Math.Max(0, timeLeft.Ticks)).ToString("mm\\m ss\\s"), true);

				// Once available, the flag flips and the countdown stops; nothing here switches
				// back to waiting.
				if (hourlyRewardButton.IsRewardAvailable())
				{
					SetAvailableState(true);
				}
			}
		}
		#endregion

		public void Init(HourlyRewardButton _hourlyRewardButton, Action claimedReward)
		{
			hourlyRewardButton = _hourlyRewardButton;
			ClaimedReward = claimedReward;
		}

		private void SetAvailableState(bool available)
		{
			waitingToCollect = available;

			if (available)
			{
				ready.SetActive(true);
				waiting.SetActive(false);
			}
			else
			{
				ready.SetActive(false);
				waiting.SetActive(true);
			}
		}

		private void ClaimHourlyReward()
		{
			MasterAudioHelper.PlayButtonSound();

            BackButtonManager.Instance.RemoveLastAction();

			if (ClaimedReward != null)
			{
				ClaimedReward();
			}

			DestroyPopup();
		}

		private void OnFacebookLogin()
		{
			facebookButton.SetActive(false);
		}

		private void ClosePopup()
		{
			MasterAudioHelper.PlayButtonSound();

			DestroyPopup();

			BackButtonManager.Instance.RemoveLastAction();
		}

		public override void DestroyPopup()
		{
			// Slides the popup out and only then runs the base destroy.
			slider.Hide(base.DestroyPopup);
		}
	}
}
