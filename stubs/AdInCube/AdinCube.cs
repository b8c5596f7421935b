// Stand-in for the AdInCube ads SDK: an ad is always ready; showing one plays it for a fixed number of frames, then raises its events.
using System;
using System.Collections;
using UnityEngine;

public static class AdinCubeRewardedEventManager
{
    public static event Action OnAdFetched;
    public static event Action OnAdCompleted;
    public static event Action OnAdHidden;
    public static event Action<string> OnError;

    internal static void RaiseFetched()
    {
        OnAdFetched?.Invoke();
    }

    internal static void RaiseCompletedAndHidden()
    {
        OnAdCompleted?.Invoke();
        OnAdHidden?.Invoke();
    }
}

public static class AdinCubeInterstitialEventManager
{
    public static event Action OnAdHidden;

    internal static void RaiseHidden()
    {
        OnAdHidden?.Invoke();
    }
}

namespace AdinCube
{
    public class Interstitial
    {
        protected Interstitial()
        {
        }

        public static int Shown { get; private set; }

        public static void Init()
        {
        }

        /// <summary>
        /// Always true in this stub, whereas the AdInCube SDK returns true only once an ad has been
        /// loaded and can be shown.
        /// </summary>
        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Shown++;
            AdPlayer.Later(AdPlayer.PlayFrames, AdinCubeInterstitialEventManager.RaiseHidden);
        }
    }

    public class Rewarded
    {
        protected Rewarded()
        {
        }

        public static int Shown { get; private set; }

        public static void Fetch()
        {
            AdPlayer.Later(1, AdinCubeRewardedEventManager.RaiseFetched);
        }

        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Shown++;
            AdPlayer.Later(AdPlayer.PlayFrames, AdinCubeRewardedEventManager.RaiseCompletedAndHidden);
        }
    }

    internal class AdPlayer : MonoBehaviour
    {
        public const int PlayFrames = 30;
        private static AdPlayer instance;

        public static void Later(int frames, Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("AdInCubePlayer");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AdPlayer>();
            }
            instance.StartCoroutine(Run(frames, action));
        }

        private static IEnumerator Run(int frames, Action action)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return null;
            }
            action();
        }
    }
}

namespace Selrolor
{
    // The game's scripts in the Selrolor namespaces name the SDK's entry class as "AdinCube"; from there the namespace of the same name is hidden.
    public static class AdinCube
    {
        /// <summary>
        /// Empty in this stub, so the key is dropped, while the SDK uses it to identify the app to
        /// its ad service.
        /// </summary>
        public static void SetAndroidAppKey(string appKey)
        {
        }

        public static void SetIOSAppKey(string appKey)
        {
        }

        public class Interstitial : global::AdinCube.Interstitial
        {
        }

        public class Rewarded : global::AdinCube.Rewarded
        {
        }
    }
}
