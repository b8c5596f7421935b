using System;
using System.Collections;
using Selrolor.Belvinia.Entities;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Loads a bundle from the device cache, or downloads and caches it, by the handler's path and
    /// version. After the coroutine either Bundle or GetAssetBundleError is set.
    /// </summary>
    public class GetAssetBundleFlow
    {
        public string GetAssetBundleError { get; private set; }
        public AssetBundle Bundle { get; private set; }

        private bool cancelled;

        public IEnumerator GetAssetBundle(FileHandler fileHandler, Action<float> progress = null)
        {
            // Disposing the request stops a download that is still running.
            using (WWW request = WWW.LoadFromCacheOrDownload(fileHandler.Path, (int)fileHandler.Version))
            {
                while (!request.isDone)
                {
                    if (cancelled)
                    {
                        GetAssetBundleError = "Download cancelled";
                        yield break;
                    }

                    if (progress != null)
                    {
                        progress(request.progress);
                    }

                    yield return null;
                }

                if (string.IsNullOrEmpty(request.error))
                {
                    if (progress != null)
                    {
                        progress(1f);
                    }

                    Bundle = request.assetBundle;
                }
                else
                {
                    GetAssetBundleError = request.error;
                }
            }
        }

        public void CancelAssetBundleDownload()
        {
            cancelled = true;
        }
    }
}
