/*
 * Sets the AdinCube app keys for both platforms, then initializes interstitials and fetches a
 * rewarded ad when the component starts.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class AdInCubeManager : MonoBehaviour
    {
        private void Start()
        {
            AdinCube.SetAndroidAppKey("YOUR_ANDROID_APP_KEY");
            AdinCube.SetIOSAppKey("YOUR_IOS_APP_KEY");

            AdinCube.Interstitial.Init();
            AdinCube.Rewarded.Fetch();
        }
    }
}
