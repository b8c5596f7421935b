/*
 * Drives the settings scene. On Start each assigned toggle is seeded from its stored value and
 * then subscribed, so later flips are written straight back: music, sound and notifications go
 * through GameSettings, the swing option through a PlayerPrefs bool, and the return aid flag onto
 * the user profile. Button listeners are added in OnEnable and removed in OnDisable, so they are
 * not doubled when the object is re-enabled. The language popup starts hidden, the credits panel
 * is initialised, and the group slides in. The back action slides the group out before the
 * previous scene loads.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Exceptions;
using Selrolor.Belvinia.Handlers;
using Selrolor.Belvinia.Logging;
using Selrolor.WelnoNex.UI;
using Selrolor.Services.Admin;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// This class is The Main Controller to a setings scene
    /// </summary>
    public class SettingsSceneController : MonoBehaviour
    {
        [SerializeField] SettingsToggle musicToggle;
        [SerializeField] SettingsToggle soundToggle;
        [SerializeField] SettingsToggle notificationToggle;
        [SerializeField] SettingsToggle swingToggle;
        [SerializeField] SettingsToggle releaseHelperToggle;
        [SerializeField] Button languageButton;
        [SerializeField] LanguagePopup languagePopup;
        [SerializeField] Button creditsButton;
        [SerializeField] CreditsController creditsController;
        [SerializeField] Button restorePurchasesButton;
        [SerializeField] GroupSlider groupSlider;

        void Start()
        {
            if (musicToggle)
            {
                // The saved value is given to Init before the handler is attached, so the toggle
                // starts at the stored state; every toggle below uses the same order.
                musicToggle.Init(GameSettings.GetMusicState());
                musicToggle.StateChanged += GameSettings.SetMusicState;
            }

            if (soundToggle)
            {
                soundToggle.Init(GameSettings.GetSoundState());
                soundToggle.StateChanged += GameSettings.SetSoundState;
            }

            if (notificationToggle)
            {
                notificationToggle.Init(GameSettings.GetNotificationState());
                notificationToggle.StateChanged += GameSettings.SetNotificationState;
            }

            if (swingToggle)
            {
                // The swing option has no GameSettings accessor and is kept as a PlayerPrefs bool
                // under the key exposed by InOutGameExchangeLayer, the same key SwingToggleChanged
                // writes.
                swingToggle.Init(PlayerPrefsExtras.GetBool(InOutGameExchangeLayer.SwingButtonSettingKey));
                swingToggle.StateChanged += SwingToggleChanged;
            }

            if (releaseHelperToggle)
            {
                releaseHelperToggle.Init(UserDataManager.Instance.ProfileManager.UserProfile.ReturnAidEnabled);
                releaseHelperToggle.StateChanged += ReleaseHelperToggleChanged;
            }

            if (languagePopup)
            {
                languagePopup.HideLanguagesPopup();
            }

            if (restorePurchasesButton)
            {
                //Only iOS should see the restore button
                restorePurchasesButton.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
            }

            // Unlike the optional references above, creditsController and groupSlider are used
            // without a null check, so both must be assigned in the scene.
            creditsController.Initialize();

            groupSlider.SlideIn();

            // The back action is registered only when a manager instance exists.
            if (BackButtonManager.Instance)
            {
                BackButtonManager.Instance.SetBaseBackAction(GoBack);
            }
        }

        void OnEnable()
        {
            if (languageButton)
            {
                languageButton.onClick.AddListener(ShowLanguagePopup);
            }

            if (creditsButton)
            {
                creditsButton.onClick.AddListener(ShowCredits);
            }

            if (restorePurchasesButton)
            {
                restorePurchasesButton.onClick.AddListener(RestorePurchases);
            }
        }

        void OnDisable()
        {
            if (languageButton)
            {
                languageButton.onClick.RemoveListener(ShowLanguagePopup);
            }

            if (creditsButton)
            {
                creditsButton.onClick.RemoveListener(ShowCredits);
            }

            if (restorePurchasesButton)
            {
                restorePurchasesButton.onClick.RemoveListener(RestorePurchases);
            }
        }

        void OnDestroy()
        {
        }

        void SwingToggleChanged(bool state)
        {
            PlayerPrefsExtras.SetBool(InOutGameExchangeLayer.SwingButtonSettingKey, state);
        }

        void ReleaseHelperToggleChanged(bool state)
        {
            // The flag is set directly on the live profile object, with no separate save step
            // here.
            UserDataManager.Instance.ProfileManager.UserProfile.ReturnAidEnabled = state;
        }

        void ShowLanguagePopup()
        {
            if (languagePopup)
            {
                MasterAudioHelper.PlayButtonSound();
                languagePopup.ShowLanguagesPopup();
            }
        }

        void ShowCredits()
        {
            MasterAudioHelper.PlayButtonSound();
            creditsController.Show();
        }

        void RestorePurchases()
        {
            UserDataManager.Instance.InAppPurchaseManager.RestorePurchases();
        }

        void GoBack()
        {
            // Loading the previous scene is passed as the slide-out completion callback, so the
            // scene changes only after the group has finished sliding out.
            groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
