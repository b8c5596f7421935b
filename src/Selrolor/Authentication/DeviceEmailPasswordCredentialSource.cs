#undef OUTPUT_DEBUG_MSGS
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Selrolor.Authentication
{
    /// <summary>
    /// Uses device Id to generate guest credentials (email & password)
    /// </summary>
    public class DeviceEmailPasswordCredentialSource : IEmailPasswordCredentialSource
    {
        #region IEmailPasswordCredentialSource implementations

        public bool Load(out Belvinia.EmailPasswordLoginData credentials)
        {
            var deviceUniqueId = GetDeviceUniqueId();
            // The email carries a hash of the device id, so it does not give the password away.
            string deviceIdHash;
            using (var sha = SHA256.Create())
            {
                deviceIdHash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(deviceUniqueId))).Replace("-", "").ToLowerInvariant();
            }
            var email = string.Format("{0}@device.selrolor.example", deviceIdHash);
            credentials = new Belvinia.EmailPasswordLoginData(email, deviceUniqueId, null);
            return true;
        }

        public void Reset()
        {
            // Intentionally left blank.
        }

        public void Save(Belvinia.EmailPasswordLoginData credentials)
        {
            // Intentionally left blank.
        }

        #endregion

        private string GetDeviceUniqueId()
        {
#if UNITY_EDITOR || !UNITY_ANDROID
            return SystemInfo.deviceUniqueIdentifier;
#else
            AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject objActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver");
            AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
            string android_id = clsSecure.CallStatic<string>("getString", objResolver, "android_id");

            return android_id;
#endif
        }
    }

	
}
