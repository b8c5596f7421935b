/*
 * Supplies a court asset bundle to a caller through a callback. If that bundle version is already
 * in Unity's cache, the bundle is loaded straight from the cache. If it is not, the work goes to a
 * download popup. DownloadOrGetCourt resolves the stadium's bundle name to a file handler and
 * starts the GetCourtBundle coroutine, which picks one of three outcomes: a cached load, a popup
 * download, or an error message.
 */
using System;
using System.Collections;
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class CourtDownloader : MonoBehaviour
    {
        [SerializeField] private Transform downloadCourtPopup;

        /// <summary>
        /// Releases any court bundle left in the shared exchange slot, because Unity will not load
        /// a bundle that is still loaded; Unload(true) also destroys objects already loaded from
        /// it.
        /// </summary>
        private void Awake()
        {
            if (InOutGameExchangeLayer.CourtAssetBundle != null)
            {
                InOutGameExchangeLayer.CourtAssetBundle.Unload(true);
                InOutGameExchangeLayer.CourtAssetBundle = null;
            }
        }

        public void DownloadOrGetCourt(StadiumData stadiumData, Action<AssetBundle> callback)
        {
            Belvinia.Entities.FileHandler fileHandler;
            // When no handler exists for the bundle name, nothing is started and the callback is
            // never invoked.
            if (UserDataManager.Instance.AssetBundleManager.TryGetPlatformBundleHandler(stadiumData.AssetBundle, out fileHandler))
            {
                StartCoroutine(GetCourtBundle(fileHandler, callback));
            }
        }

        private IEnumerator GetCourtBundle(Belvinia.Entities.FileHandler fileHandler, Action<AssetBundle> callback)
        {
            // The version is cast to int for the cache lookup; a miss sends control to the popup
            // branch or, without a popup prefab, to the error message.
            if (Caching.IsVersionCached(fileHandler.Path, (int) fileHandler.Version))
            {
                var flow = new GetAssetBundleFlow();
                yield return flow.GetAssetBundle(fileHandler);
                if (flow.GetAssetBundleError == null)
                {
					if (callback != null)
					{
						callback(flow.Bundle);
					}
                }
                else
                {
                    Debug.LogError("Couldn't load the bundle");
                    ShowCourtUnavailableMessage();
                    yield break;
                }
            }
            else if (downloadCourtPopup)
            {
                var popup = PopupManager.Instance.ShowCustomPopup(downloadCourtPopup, PopupManager.PopupPriority.High);
                popup.GetComponent<DownloadCourtPopup>().Init(fileHandler, callback);
            }
            else
            {
                ShowCourtUnavailableMessage();
            }
        }

        private void ShowCourtUnavailableMessage()
        {
            PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR,
                I2.Loc.ScriptLocalization.COURT_UNAVAILABLE, I2.Loc.ScriptLocalization.OK, PopupManager.PopupPriority.Medium);
        }

    }
}
