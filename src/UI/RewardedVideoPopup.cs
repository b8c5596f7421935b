/*
 * Popup that offers a rewarded video. Init fills the amount and reward name into the localized
 * text and stores the callback that the watch button runs. On Start the slider is reset to hidden
 * and animated in, and DestroyPopup is registered as a back action. Watching runs the callback and
 * then closes the popup. Closing removes that back action, and the popup is destroyed only after
 * the slider's hide animation completes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    public class RewardedVideoPopup : BasePopup
    {
        [SerializeField] Button closeButton;
        [SerializeField] Button watchButton;
        [SerializeField] LocalizationParamsManager videoParams;
        [SerializeField] MenuSlider slider;

        Action WatchButtonAction;

        void Awake()
        {

        }

        void OnEnable()
        {
            if (closeButton)
            {
                closeButton.onClick.AddListener(ClosePopup);
            }

            if (watchButton)
            {
                watchButton.onClick.AddListener(WatchVideo);
            }
        }

        void OnDisable()
        {
            if (closeButton)
            {
                closeButton.onClick.RemoveListener(ClosePopup);
            }

            if (watchButton)
            {
                watchButton.onClick.RemoveListener(WatchVideo);
            }
        }

        private void Start()
        {
            slider.HideInstantly();
            slider.Show();

            BackButtonManager.Instance.AddSubBackAction(DestroyPopup);
        }

        public void Init(RewardedVideoData data, Action watchCallback)
        {
            videoParams.SetParameterValue("AMOUNT", data.Amount.ToString("N0"));
            videoParams.SetParameterValue("REWARD", ScriptLocalization.Get(data.ItemId));

            WatchButtonAction = watchCallback;
        }

        void WatchVideo()
        {
            MasterAudioHelper.PlayButtonSound();

            if (WatchButtonAction != null)
            {
                WatchButtonAction();
            }

            ClosePopup();
        }

        void ClosePopup()
        {
            MasterAudioHelper.PlayButtonSound();
            DestroyPopup();
            BackButtonManager.Instance.RemoveLastAction();
        }

        public override void DestroyPopup()
        {
            // base.DestroyPopup is passed as the completion callback, so the popup stays alive
            // until the slide-out ends.
            slider.Hide(base.DestroyPopup);
        }
    }
}
