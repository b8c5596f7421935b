using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Keeps the backend's file handlers by label, to find the bundle built for this platform.
    /// </summary>
    public class WelnoNexAssetBundleManager : MonoBehaviour
    {
        private const string BUNDLE_SUFFIX_ANDROID = "Android";
        private const string BUNDLE_SUFFIX_IOS = "IOS";

        private Dictionary<string, FileHandler> fileHandlers = new Dictionary<string, FileHandler>();

        public void InitializeWelnoNexAssetBundleManager(List<FileHandler> handlers)
        {
            fileHandlers.Clear();
            foreach (var handler in handlers)
            {
                fileHandlers[handler.Label] = handler;
            }
        }

        /// <summary>
        /// A bundle "Court1" is looked up as "Court1Android" or "Court1IOS"; like the resources
        /// manager, other platforms have no bundles.
        /// </summary>
        public bool TryGetPlatformBundleHandler(string bundleName, out FileHandler fileHandler)
        {
            fileHandler = null;
            string suffix;
            if (Application.platform == RuntimePlatform.Android)
            {
                suffix = BUNDLE_SUFFIX_ANDROID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                suffix = BUNDLE_SUFFIX_IOS;
            }
            else
            {
                return false;
            }

            return fileHandlers.TryGetValue(bundleName + suffix, out fileHandler);
        }
    }
}
