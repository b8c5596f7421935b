/*
 * Popup that downloads an asset bundle while showing progress, then hands the bundle to a callback
 * and closes itself. Init must be called after the popup is created: it animates the panel in,
 * resets the bar to zero and starts the download coroutine, whose flow reports progress into the
 * slider. The cancel button forwards to the same flow, and the back-button entry pushed in Start
 * is popped in DestroyPopup.
 */
using System;
using System.Collections;
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class DownloadCourtPopup : BasePopup
    {
        [SerializeField] private Slider downloadProgressSlider;
        [SerializeField] private Button cancelButton;
        [SerializeField] private MenuSlider slider;

        private GetAssetBundleFlow flow;

        private void Awake()
        {
        }

        private void Start()
        {
            // Pushes a back-button entry with no action; DestroyPopup removes it with
            // RemoveLastAction, so the two calls must stay paired.
            BackButtonManager.Instance.AddSubBackAction(null, true);
        }

        private void OnEnable()
        {

            if (cancelButton)
            {
                cancelButton.onClick.AddListener(CancelDownload);
            }
        }

        private void OnDisable()
        {
            if (cancelButton)
            {
                cancelButton.onClick.RemoveListener(CancelDownload);
            }
        }

        public void Init(FileHandler fileHandler, Action<AssetBundle> downloadedBundle)
        {
            // Hiding instantly first makes Show animate from the hidden state every time.
            slider.HideInstantly();
            slider.Show();
            UpdateProgressSlider(0);

            StartCoroutine(DownloadAssetBundle(fileHandler, downloadedBundle));
        }

        private IEnumerator DownloadAssetBundle(FileHandler fileHandler, Action<AssetBundle> downloadedBundle)
        {
            flow = new GetAssetBundleFlow();
            yield return flow.GetAssetBundle(fileHandler, UpdateProgressSlider);
            // On failure the error is only logged and the callback is skipped; the popup is
            // destroyed either way.
            if (flow.GetAssetBundleError == null)
            {
                if (downloadedBundle != null)
                {
                    downloadedBundle(flow.Bundle);
                }
            }
            else
            {
                Debug.Log(flow.GetAssetBundleError);
            }

            DestroyPopup();
        }

        private void CancelDownload()
        {
            if (flow != null)
            {
                flow.CancelAssetBundleDownload();
            }
        }

        /// <summary>
        /// Progress is expected in 0..1; normalizedValue maps it onto the slider's own min/max
        /// range.
        /// </summary>
        private void UpdateProgressSlider(float progress)
        {
            if (downloadProgressSlider)
            {
                downloadProgressSlider.normalizedValue = progress;
            }
        }

        public override void DestroyPopup()
        {
            BackButtonManager.Instance.RemoveLastAction();
            // base.DestroyPopup runs only after the hide animation completes.
            slider.Hide(base.DestroyPopup);
        }
    }
}
