/*
 * Toggles Facebook login and logout from one button and grants a one-time hard-currency reward
 * after the first successful account persistence. Start reads the reward amount from the settings
 * and hides the button when that setting is missing. OnEnable hooks the click and the
 * authentication manager's completion event, and OnDisable unhooks both. Login shows a loading
 * popup and starts persistence, whose callback grants the reward or shows the error; logout polls
 * until the session ends. The profile's ReceivedFacebookLoginReward flag picks between the
 * rewarded and regular looks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using System;

namespace Selrolor.WelnoNex.UI
{
    public class FacebookButton : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField]
        private TextMeshProUGUI rewardAmount;
        [SerializeField]
        private GameObject rewardedLogin;
        [SerializeField]
        private GameObject regularLogin;
        [SerializeField]
        private TextMeshProUGUI text;
        [SerializeField]
        private Button button;
        #endregion

        private const string FACEBOOK_LOGIN_REWARD_STRING = "FacebookLoginReward";

        private BelviniaServices.AuthenticationManager authenticationManager;

        private uint hardCurrencyReward;

        private void Start()
        {
            // Without a user data or settings manager, the reward stays 0 and the look is not
            // refreshed here.
            if (UserDataManager.Instance != null && UserDataManager.Instance.SettingsManager != null)
            {
                if (UserDataManager.Instance.SettingsManager.TryGetSettingWithLabel(FACEBOOK_LOGIN_REWARD_STRING, out Setting setting))
                {
                    // Convert throws if the stored data is not a number in the uint range.
                    hardCurrencyReward = Convert.ToUInt32(setting.Content.Data);
                }
                else
                {
                    Debug.LogError("FacebookLoginReward set incorrectly");
                    gameObject.SetActive(false);
                    return;
                }

                // Runs only after the reward amount is known, because the rewarded look displays
                // it.
                UpdateButtonState();
            }
        }

        private void OnEnable()
        {
            if (button)
            {
                button.onClick.AddListener(ButtonClick);
            }

            if (UserDataManager.Instance)
            {
                // Kept in a field so OnDisable unsubscribes from the same instance it subscribed
                // to.
                authenticationManager = UserDataManager.Instance.BelviniaManager.authenticationManager;
                authenticationManager.CompletedCreatePersistentAccount += CompletedPersistAccount;
            }
        }

        private void OnDisable()
        {
            if (button)
            {
                button.onClick.RemoveListener(ButtonClick);
            }

            // Stays unset when OnEnable found no UserDataManager, and then there is nothing to
            // unsubscribe.
            if (authenticationManager)
            {
                authenticationManager.CompletedCreatePersistentAccount -= CompletedPersistAccount;
            }
        }

        public void UpdateButtonState()
        {
            // Logged in shows the regular look with logout text; logged out and already rewarded
            // shows login text; logged out and not yet rewarded shows the rewarded look with the
            // amount.
            if (FacebookManager.IsLoggedIn())
            {
                SetRewardedState(false);
                text.text = ScriptLocalization.SETTINGS_FACEBOOK_LOGOUT;
            }
            else
            {
                if (UserDataManager.Instance.ProfileManager.UserProfile.ReceivedFacebookLoginReward)
                {
                    SetRewardedState(false);
                    text.text = ScriptLocalization.SETTINGS_FACEBOOK_LOGIN;
                }
                else
                {
                    SetRewardedState(true);
                    rewardAmount.text = hardCurrencyReward.ToString("N0");
                }
            }
        }

        private void SetRewardedState(bool state)
        {
            rewardedLogin.SetActive(state);
            regularLogin.SetActive(!state);
        }

        private void ButtonClick()
        {
            MasterAudioHelper.PlayButtonSound();

            if (FacebookManager.IsLoggedIn())
            {
                Logout();
            }
            else
            {
                Login();
            }
        }

        private void Login()
        {
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);
            // The loading popup stays up until CompletedPersistAccount hides it, either directly
            // or through the reward callbacks.
            authenticationManager.StartPersistAcount();
        }

        private void Logout()
        {
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.High);

            FacebookManager.LogOut();
            // Clears the stored persistent account info together with the Facebook session.
            authenticationManager.ClearPersistentAccountInfo();

            StartCoroutine(CheckForSuccessfulLogout());
        }

        IEnumerator CheckForSuccessfulLogout()
        {
            // Checks every 0.1 seconds because the end of the logout is seen only through
            // IsLoggedIn; the loading popup stays until it reports false.
            while (FacebookManager.IsLoggedIn())
            {
                yield return new WaitForSeconds(0.1f);
            }
            PopupManager.Instance.HideLoadingPopup();

            UpdateButtonState();
        }

        private void CompletedPersistAccount(Exception error = null)
        {
            if (error == null)
            {
                // An account that already has the reward only refreshes; otherwise ReceiveReward
                // grants it, and its callbacks hide the loading popup.
                if (UserDataManager.Instance.ProfileManager.UserProfile.ReceivedFacebookLoginReward)
                {
                    UpdateButtonState();
                    PopupManager.Instance.HideLoadingPopup();
                }
                else
                {
                    ReceiveReward();
                }

                // Reported once the reward grant has been started, whatever its result.
                FacebookManager.LoggedIn();
            }
            else
            {
                // A cancellation only closes the loading popup; any other error is shown to the
                // user.
                if (error.GetType() != typeof(Authentication.AuthenticationCanceled))
                {
                    PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, error.Message, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.High, null);
                }
                PopupManager.Instance.HideLoadingPopup();
            }
        }

        private void CompletedDisableAccountPersistence(Exception error = null)
        {
            PopupManager.Instance.HideLoadingPopup();

            if (error == null)
            {
                UpdateButtonState();
            }
            else
            {
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, error.Message, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.High, null);
                PopupManager.Instance.HideLoadingPopup();
            }
        }

        private void ReceiveReward()
        {
            var items = new ItemsCollection();
            items.Add(CurrencyHelper.HardCurrency, this.hardCurrencyReward);

            // Set before the inventory call completes; FailedReceiveReward clears it again so a
            // later login can retry the grant.
            UserDataManager.Instance.ProfileManager.UserProfile.ReceivedFacebookLoginReward = true;
            UserDataManager.Instance.InventoryManager.AddItems(items, ReceivedReward, FailedReceiveReward);
        }

        private void ReceivedReward()
        {
            UpdateButtonState();
            PopupManager.Instance.HideLoadingPopup();
        }

        private void FailedReceiveReward(Exception exception)
        {
            UserDataManager.Instance.ProfileManager.UserProfile.ReceivedFacebookLoginReward = false;
            PopupManager.Instance.HideLoadingPopup();
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, null);
        }
    }
}
