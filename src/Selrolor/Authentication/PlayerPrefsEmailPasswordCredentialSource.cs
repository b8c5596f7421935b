/*
 * Stores one email and password pair under two PlayerPrefs keys built from the application id, so
 * apps with different ids keep separate accounts on one device.
 */
using UnityEngine;
using Selrolor.Belvinia;

namespace Selrolor.Authentication
{
    /// <summary>Keeps the local account's email and password in PlayerPrefs, per application.</summary>
    public class PlayerPrefsEmailPasswordCredentialSource : IEmailPasswordCredentialSource
    {
        private readonly string emailKey;
        private readonly string passwordKey;
        private readonly string applicationId;

        public PlayerPrefsEmailPasswordCredentialSource(string applicationId)
        {
            this.applicationId = applicationId;
            emailKey = "Selrolor.Authentication." + applicationId + ".Email";
            passwordKey = "Selrolor.Authentication." + applicationId + ".Password";
        }

        public bool Load(out EmailPasswordLoginData credentials)
        {
            var email = PlayerPrefs.GetString(emailKey);
            var password = PlayerPrefs.GetString(passwordKey);
            // A missing or empty email counts as nothing stored, whatever the password key holds,
            // and that sends LoginFlow to guest account creation.
            credentials = string.IsNullOrEmpty(email) ? null : new EmailPasswordLoginData(email, password, applicationId);
            return credentials != null;
        }

        public void Save(EmailPasswordLoginData credentials)
        {
            PlayerPrefs.SetString(emailKey, credentials.EmailAddress);
            PlayerPrefs.SetString(passwordKey, credentials.Password);
            // Written to disk at once, so the newly saved account is not lost if the app ends
            // before PlayerPrefs would otherwise save.
            PlayerPrefs.Save();
        }

        public void Reset()
        {
            // Both keys are deleted, so Load reports nothing stored afterwards.
            PlayerPrefs.DeleteKey(emailKey);
            PlayerPrefs.DeleteKey(passwordKey);
            PlayerPrefs.Save();
        }
    }
}
