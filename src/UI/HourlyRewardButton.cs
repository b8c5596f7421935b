/*
 * Tracks when the hourly free-cash reward can be collected and drives the button's highlight.
 * ResetTime comes from the profile, and a profile without that property counts as available at
 * once. Update checks the time only while nothing is waiting to be collected, so the state flips
 * once when the reset passes. A claim goes through a popup and a server flow. On success it sets a
 * new reset one hour ahead, reschedules the local notification, adds achievement progress and
 * shows a reward popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;
using I2.Loc;
using System.Collections;
using Selrolor.Belvinia.Entities;

namespace Selrolor.WelnoNex.UI
{
    public class HourlyRewardButton : MonoBehaviour
    {
        #region External References
        [SerializeField]
        private GameObject collectNowText;
        [SerializeField]
        private Button button;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Transform freeCashPopupPrefab;
        #endregion

        public DateTime ResetTime { get; private set; }

        public bool WaitingToCollect { get; private set; }

        private bool hourlyRewardAvailable;

        private void Start()
        {
            // Checks the raw properties map first, so a profile without a stored time is treated
            // as available instead of read.
            if (UserDataManager.Instance.ProfileManager.UserProfile.Profile.Properties.ContainsKey("HourlyRewardResetTime"))
            {
                ResetTime = UserDataManager.Instance.ProfileManager.UserProfile.HourlyRewardResetTime;
                if (IsRewardAvailable())
                {
                    hourlyRewardAvailable = true;
                    UpdateAvailableState();
                }
                else
                {
                    hourlyRewardAvailable = false;
                    UpdateAvailableState();
                }
            }
            else
            {
                hourlyRewardAvailable = true;
                UpdateAvailableState();
            }
        }

        private void OnEnable()
        {
            if (button)
            {
                button.onClick.AddListener(ShowFreeCashPopup);
            }

            FacebookManager.OnLoggedIn += OnFacebookLogin;
        }

        private void OnDisable()
        {
            if (button)
            {
                button.onClick.RemoveListener(ShowFreeCashPopup);
            }

            FacebookManager.OnLoggedIn -= OnFacebookLogin;
        }

        private void Update()
        {
            if (!WaitingToCollect)
            {
                if (IsRewardAvailable())
                {
                    hourlyRewardAvailable = true;
                    UpdateAvailableState();
                }
            }
        }

        private void UpdateAvailableState()
        {
            // Mirrors availability, and while true it stops Update from checking again until a
            // successful claim clears it.
            WaitingToCollect = hourlyRewardAvailable;

            var userProfile = UserDataManager.Instance.ProfileManager.UserProfile;

            // The highlight and Claim animation also show while the Facebook login reward has not
            // been received, even when the hourly reward is not due.
            var show = hourlyRewardAvailable || !userProfile.ReceivedFacebookLoginReward;
            collectNowText.SetActive(show);

            if (show)
            {
                animator.SetTrigger("Claim");
            }
            else
            {
                animator.SetTrigger("Idle");
            }
        }

        public bool IsRewardAvailable()
        {
            // Available once the reset time is now or past, e.g. a reset 30 seconds ahead gives
            // TotalSeconds 30 and returns false.
            if ((ResetTime - UserDataManager.Instance.GetCurrentTime()).TotalSeconds <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void ShowFreeCashPopup()
        {
            MasterAudioHelper.PlayButtonSound();

            var popup = PopupManager.Instance.ShowCustomPopup(freeCashPopupPrefab, PopupManager.PopupPriority.High);
            // Collection starts only from inside the popup, which receives this button and the
            // collect callback.
            popup.GetComponent<FreeCashPopup>().Init(this, CollectHourlyReward);
        }

        private void CollectHourlyReward()
        {
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);

            var flow = new BelviniaServices.ClaimHourlyRewardFlow();
            StartCoroutine(ClaimHourlyReward(flow));
        }

        private IEnumerator ClaimHourlyReward(BelviniaServices.ClaimHourlyRewardFlow flow)
        {
            yield return flow.ClaimHourlyReward();
            PopupManager.Instance.HideLoadingPopup();
            if (flow.ClaimHourlyRewardError == null)
            {
                // The next reset is one hour after GetCurrentTime, and it is stored on the profile
                // before being copied to ResetTime.
                UserDataManager.Instance.ProfileManager.UserProfile.HourlyRewardResetTime = UserDataManager.Instance.GetCurrentTime().AddHours(1);
                ResetTime = UserDataManager.Instance.ProfileManager.UserProfile.HourlyRewardResetTime;
                // Cancelling id 1 before scheduling moves the reminder with that id to the new
                // ResetTime.
                NotificationManager.CancelScheduledNotification(1);
                NotificationManager.ScheduleLocalNotification(1, ScriptLocalization.FREE_CHIPS_NOTIFICATION, ResetTime);
                UserDataManager.Instance.AchievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.CollectCash, 1);
                // ShowFreeCashPopup is the callback, so closing the reward popup opens the
                // free-cash popup again.
                PopupManager.Instance.ShowCollectRewardPopup(UserDataManager.Instance.PeriodicRewardsManager.HourlyRewardConfig.Items.First(), ScriptLocalization.FREE_CASH_GOT_REWARD, CollectRewardType.Local, PopupManager.PopupPriority.High, ShowFreeCashPopup);

                hourlyRewardAvailable = false;
                UpdateAvailableState();
            }
            else
            {
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, flow.ClaimHourlyRewardError, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, null);
            }
            PopupManager.Instance.HideLoadingPopup();
        }

        private void OnFacebookLogin()
        {
            // Recomputes the highlight, which also depends on the Facebook reward flag.
            UpdateAvailableState();
        }
    }
}
