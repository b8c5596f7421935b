/*
 * Button that grants a currency reward for watching a rewarded ad and then offers a second,
 * multiplied reward. Init accepts only the soft or hard currency, loads an optional icon, fills
 * the localized text, wires the button and, when the multiplier setting exists, builds the
 * additional reward data. Watching shows an ad if one is ready and subscribes OnAdCompleted, which
 * unsubscribes itself and shows the collect popup. When that popup closes, CheckIfVideoAvailable
 * may open a RewardedVideoPopup whose watch path follows the same pattern. Both completion
 * handlers are removed on destroy.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using AdinCube;

namespace Selrolor.WelnoNex.UI
{
    public class RewardedVideoUI : MonoBehaviour
    {
        [SerializeField] LocalizationParamsManager rewardParams;
        [SerializeField] Button button;
        [SerializeField] Image image;
        [SerializeField] CanvasGroup canvasGroup;
        [SerializeField] Transform rewardedVideoPopupPrefab;

        RewardedVideoData rewardedVideoData;
        RewardedVideoData additionalRewardedVideoData;

        static readonly string ADDITIONAL_REWARD_MULTIPLIER_STRING = "AdditionalVideoRewardMultiplier";
        const string REWARDED_VIDEO_ICONS_PATH = "RewardedVideoIcons/";

        public void Init(RewardedVideoData data, bool active)
        {
            rewardedVideoData = data;

            if (data.ItemId != CurrencyHelper.SoftCurrency && data.ItemId != CurrencyHelper.HardCurrency)
            {
                Debug.LogError("ItemId is not a valid currency");
                // An invalid currency destroys this button and stops Init, so no listener and no
                // multiplier data are set up.
                Destroy(gameObject);
                return;
            }

            if (!string.IsNullOrEmpty(data.Icon))
            {
                // Icons are loaded from a Resources folder; for example, an Icon of "coins" loads
                // RewardedVideoIcons/coins. A missing sprite leaves the image's current sprite in
                // place.
                Sprite iconSprite = Resources.Load<Sprite>(REWARDED_VIDEO_ICONS_PATH + data.Icon);

                if (iconSprite != null) 
                {
                    image.sprite = iconSprite;
                }
            }

            if (rewardParams)
            {
                rewardParams.SetParameterValue("AMOUNT", data.Amount.ToString("N0"));
                rewardParams.SetParameterValue("REWARD", ScriptLocalization.Get(data.ItemId));
            }

            if (button)
            {
                button.onClick.AddListener(WatchVideo);
            }

            Setting additionalVideoSetting = null;
            if (UserDataManager.Instance.SettingsManager.TryGetSettingWithLabel(ADDITIONAL_REWARD_MULTIPLIER_STRING, out additionalVideoSetting))
            {
                additionalRewardedVideoData = new RewardedVideoData();
                additionalRewardedVideoData.ItemId = rewardedVideoData.ItemId;
                // The setting is parsed as a float with the invariant culture, so a decimal point
                // reads the same whatever the device locale. For example, an Amount of 100 and a
                // multiplier of 1.5 give 150, and any fraction is truncated by the uint cast.
                additionalRewardedVideoData.Amount =  (uint)(rewardedVideoData.Amount * Convert.ToSingle(additionalVideoSetting.Content.Data, CultureInfo.InvariantCulture));
            }
            else
            {
                Debug.LogError("No video reward multiplier setting");
            }

            SetState(active);
        }

        public void SetState(bool active)
        {
            button.enabled = active;
            // An inactive button is disabled and drawn at 40% opacity rather than hidden.
            canvasGroup.alpha = active ? 1.0f : 0.4f;
        }

        void OnDestroy()
        {
            if (button)
            {
                button.onClick.RemoveListener(WatchVideo);
            }

            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdditionalAdCompleted;
        }

        void WatchVideo()
        {
            MasterAudioHelper.PlayButtonSound();
            
            if (Rewarded.IsReady())
            {
                Rewarded.Show();
            }

            // Removing before adding keeps a single subscription however many times the button is
            // pressed; the handler is attached even when no ad was ready.
            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
            AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
        }
         void OnAdCompleted()
        {
            // Unsubscribing first means each watch pays out once, even if the event fires again
            // later.
            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;

            PopupManager.Instance.ShowCollectRewardPopup(
                new KeyValuePair<string, uint>(rewardedVideoData.ItemId, rewardedVideoData.Amount), 
                ScriptLocalization.FREE_CASH_GOT_REWARD, 
                CollectRewardType.LocalAndBelvinia, 
                PopupManager.PopupPriority.Medium,
                CheckIfVideoAvailable);
        }
        void WatchAdditionalVideo()
        {
            if (Rewarded.IsReady())
            {
                Rewarded.Show();
            }

            AdinCubeRewardedEventManager.OnAdCompleted += OnAdditionalAdCompleted;
        }
        void OnAdditionalAdCompleted()
        {
            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdditionalAdCompleted;

            PopupManager.Instance.ShowCollectRewardPopup(
                new KeyValuePair<string, uint>(additionalRewardedVideoData.ItemId, additionalRewardedVideoData.Amount), 
                ScriptLocalization.FREE_CASH_GOT_REWARD, 
                CollectRewardType.LocalAndBelvinia, 
                PopupManager.PopupPriority.Medium,
                CheckIfVideoAvailable);
        }

        void CheckIfVideoAvailable()
        {
            // The follow-up offer appears only when another ad is ready and the multiplier setting
            // was found in Init.
            if (Rewarded.IsReady() && additionalRewardedVideoData != null)
            {
                Transform rewardPopup = PopupManager.Instance.ShowCustomPopup(rewardedVideoPopupPrefab, PopupManager.PopupPriority.High);
                rewardPopup.GetComponent<RewardedVideoPopup>().Init(additionalRewardedVideoData, WatchAdditionalVideo);
            }
        }
    }
}
