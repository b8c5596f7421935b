/*
 * Supplies Facebook user id and access token pairs to the login flow as MobileOAuthLoginData.
 * RefreshCredentials fills the cached current credentials from an existing Facebook access token,
 * or else runs the Facebook login and waits for its callback. AuthenticationFinished turns that
 * callback result into either new credentials or an error. TryGetCredentials reads the cached
 * state afterwards. A separate PlayerPrefs flag records that the user has authenticated with OAuth
 * at least once, and Reset clears only that flag.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Logging;
using BelviniaServices = Selrolor.Belvinia.Services.Registry;

namespace Selrolor.Authentication
{
    /// <summary>
    /// Provides Access Token obtained using FB SDK.
    /// You need to initialize FB according to the instructions before using this component.
    /// </summary>
    public class FacebookCredentialsProvider : IMobileOauthCredentialSource
    {
        /// <summary>
        /// Credentials from the last refresh; null until a refresh succeeds, and set back to null
        /// on cancel or error.
        /// </summary>
        private MobileOAuthLoginData current;
        private readonly string applicationId;
        /// <summary>
        /// Error from the last login attempt; cleared whenever new credentials are stored.
        /// </summary>
        private Exception error;
	    
		private const string prefPlayerAuthenticated = "Selrolor.Authentication.AuthenticatedUsingOAuth";
		private const string playerAuthenticatedFlag = "yes";
        private const string LogChannel = "facebook-authentication";

        public FacebookCredentialsProvider(string applicationId)
        {
            this.applicationId = applicationId;
        }

        /// <summary>
        /// When nothing is cached but Facebook already holds a token, the out credentials are built
        /// from that token with a null error; otherwise the cached credentials and error are handed
        /// out.
        /// </summary>
        public bool TryGetCredentials(out MobileOAuthLoginData credentials, out Exception error)
        {
            if (current == null && AccessToken.CurrentAccessToken != null)
            {
                string userId = AccessToken.CurrentAccessToken.UserId;
                string accessToken = AccessToken.CurrentAccessToken.TokenString;

                credentials = new MobileOAuthLoginData(OAuthProviders.Facebook, applicationId, userId, accessToken);
                error = null;
            }
            else
            {
                credentials = current;
                error = this.error;
            }

            return this.CredentialsAreValid(current);
        }

        /// <summary>
        /// Valid only when both the user id and the access token are non-empty; null credentials
        /// are invalid.
        /// </summary>
        private bool CredentialsAreValid(MobileOAuthLoginData credentials)
        {
            if (credentials == null)
                return false;

            var userIdIsValid = !string.IsNullOrEmpty(credentials.UserId);
            var accessTokenIsValid = !string.IsNullOrEmpty(credentials.AccessToken);
            return credentials != null && userIdIsValid && accessTokenIsValid;
        }

        public IEnumerator RefreshCredentials()
        {
            // Set inside the login callback; the loop below checks it once per frame, so the
            // coroutine ends only after Facebook calls back.
            bool callbackCalled = false;

            if (AccessToken.CurrentAccessToken != null)
            {
                string userId = AccessToken.CurrentAccessToken.UserId;
                string accessToken = AccessToken.CurrentAccessToken.TokenString;

                current = new MobileOAuthLoginData(OAuthProviders.Facebook, applicationId, userId, accessToken);
                error = null;
            }
            else
            {
                // Asks for the public_profile and user_friends read permissions.
                FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, delegate (ILoginResult result)
               {
                   AuthenticationFinished(result);
                   callbackCalled = true;
               });

                while (!callbackCalled)
                {
                    yield return null;
                }
            }
        }

        private void AuthenticationFinished(ILoginResult result)
        {
            // Checks run in order: cancel, then a provider error string, then a returned token;
            // anything else counts as an unexpected response. Each branch sets both current and
            // error, so exactly one of them is non-null afterwards.
            if (result.Cancelled)
            {
                BelviniaServices.Log.Log(LogChannel, LogSeverity.Debug, "Authentication canceled");
                current = null;
                error = new AuthenticationCanceled();
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                BelviniaServices.Log.Log(LogChannel, LogSeverity.Debug, "Problem ocurred during authentication: " + result.Error);
                current = null;
                error = new AuthenticationProviderError(result.Error);
            }
            else if (result.AccessToken != null)
            {
                BelviniaServices.Log.Log(LogChannel, LogSeverity.Debug, "FB Authentication successful!");
                var userId = result.AccessToken.UserId;
                var accessToken = result.AccessToken.TokenString;
                current = new MobileOAuthLoginData(OAuthProviders.Facebook, applicationId, userId, accessToken);
                error = null;
            }
            else
            {
                BelviniaServices.Log.Log(LogChannel, LogSeverity.Warning, "Unexpected result");
                current = null;
                error = new AuthenticationProviderError("Unexpected provider response.");
            }
        }

        public void SetUserWasAuthenticatedAtLeastOnce()
        {
			// PlayerPrefs.Save writes the flag to disk immediately instead of waiting for the
			// application to quit.
			PlayerPrefs.SetString(prefPlayerAuthenticated, playerAuthenticatedFlag);
            PlayerPrefs.Save();
        }

        public bool UserWasAuthenticatedAtLeastOnce()
        {
            // Only the exact flag value counts, so a missing key reads as never authenticated.
            var value = PlayerPrefs.GetString(prefPlayerAuthenticated);
            return value == playerAuthenticatedFlag;
        }

        public void Reset()
        {
            PlayerPrefs.DeleteKey(prefPlayerAuthenticated);
            PlayerPrefs.Save();
        }
    }
}
