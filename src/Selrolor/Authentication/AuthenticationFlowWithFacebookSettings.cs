/*
 * Adds Facebook login to the flow settings. Build combines the PlayerPrefs email credentials, a
 * Facebook token provider, a Facebook account persistence manager and a progress merger into one
 * LoginFlow. The guest creator still comes from the base class.
 */
using System;
using Selrolor.Belvinia.Services;
using BelviniaServices = Selrolor.Belvinia.Services.Registry;

namespace Selrolor.Authentication
{
    public class AuthenticationFlowWithFacebookSettings : AuthenticationFlowSettings
    {
        public override LoginFlow Build()
        {
            var guestCreator = this.CreateGuestAccountCreator();
            var fbCredentialProvider = new FacebookCredentialsProvider(BelviniaServices.ApplicationId);
            var emailPasswordCredentialSource = new PlayerPrefsEmailPasswordCredentialSource(BelviniaServices.ApplicationId);
            var accountManager = new AccountPersistenceManager(Selrolor.Belvinia.OAuthProviders.Facebook, BelviniaServices.OAuthRequestFactory);
            var progressMerger = CreateProgressMerger();

            var loginFlow = new LoginFlow(emailPasswordCredentialSource, fbCredentialProvider, BelviniaServices.SessionProvider, BelviniaServices.ApplicationId , guestCreator, accountManager, progressMerger);
            return loginFlow;
        }

        /// <summary>
        /// Virtual so subclasses can return another merger; the default builds its own PlayerPrefs
        /// credential source rather than reusing the one created in Build.
        /// </summary>
        protected virtual IProgressMerger CreateProgressMerger()
        {
            var emailPasswordCredentialSource = new PlayerPrefsEmailPasswordCredentialSource(BelviniaServices.ApplicationId);
            return new OtherToLocalProgressMerger(BelviniaServices.SessionProvider, emailPasswordCredentialSource, BelviniaServices.OAuthRequestFactory,
                Selrolor.Belvinia.OAuthProviders.Facebook);
        }
    }
}
