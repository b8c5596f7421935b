/*
 * Logs a Facebook app activation whenever the app resumes from pause, if the SDK is initialized.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class FacebookActivationManager : MonoBehaviour
    {
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus == false && Facebook.Unity.FB.IsInitialized)
            {
                Facebook.Unity.FB.ActivateApp();
            }
        }
    }
}
