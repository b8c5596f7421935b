/*
 * Network steps of the sign-in flow. Each one is a coroutine that sends one or two requests and
 * then leaves its outcome in Error, and Credentials where it has them, for LoginFlow to read after
 * it finishes. Guest creators make the first account, the persistence manager links or unlinks an
 * OAuth provider, and the merger switches to the provider's existing account when linking
 * conflicts.
 */
using System;
using System.Collections;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Services;

namespace Selrolor.Authentication
{
    /// <summary>
    /// Creates the account that belongs to this device; when the device already has one on the
    /// server, that account is used.
    /// </summary>
    public class DeviceAccountCreator : IGuestAccountCreator
    {
        private readonly AccountRequestFactory accountRequestFactory;
        private readonly string emailAddress;
        private readonly string password;

        public EmailPasswordLoginData Credentials { get; private set; }
        public Exception Error { get; private set; }

        /// <summary>
        /// The caller chooses the email and password, and they become the account's sign-in;
        /// nothing here checks them.
        /// </summary>
        public DeviceAccountCreator(AccountRequestFactory accountRequestFactory, string emailAddress, string password)
        {
            this.accountRequestFactory = accountRequestFactory;
            this.emailAddress = emailAddress;
            this.password = password;
        }

        public IEnumerator CreateAccount()
        {
            var request = accountRequestFactory.PrepareCreateAccountRequest(emailAddress, password);
            yield return request.Send();

            // A ConflictException means an account with this email already exists, and it counts
            // as success. For example, a reinstall that sends the same email gets a conflict, yet
            // Credentials still holds that pair. Any other failure keeps its error and leaves
            // Credentials null.
            Error = request.IsSuccessful || request.Error is ConflictException ? null : request.Error;
            // The credentials are built locally from the inputs plus Registry.ApplicationId, not
            // read from the response.
            Credentials = Error == null ? new EmailPasswordLoginData(emailAddress, password, Registry.ApplicationId) : null;
        }
    }

    /// <summary>Creates an account with credentials that the server makes up.</summary>
    public class TemporaryAccountCreator : IGuestAccountCreator
    {
        private readonly AccountRequestFactory accountRequestFactory;

        public EmailPasswordLoginData Credentials { get; private set; }
        public Exception Error { get; private set; }

        public TemporaryAccountCreator(AccountRequestFactory accountRequestFactory)
        {
            this.accountRequestFactory = accountRequestFactory;
        }

        public IEnumerator CreateAccount()
        {
            // The server makes up the email and password, so they are taken from the response only
            // when it succeeded. Error is copied as is, and LoginFlow decides by Error, not by
            // Credentials.
            var request = accountRequestFactory.PrepareCreateTemporaryAccountRequest();
            yield return request.Send();

            Credentials = request.IsSuccessful ? request.Result : null;
            Error = request.Error;
        }
    }

    /// <summary>Links the signed-in account to an OAuth provider, or unlinks it.</summary>
    public class AccountPersistenceManager
    {
        private readonly OAuthProviders provider;
        private readonly OAuthRequestFactory oauthRequestFactory;

        /// <summary>
        /// Both operations share this property, and each call overwrites it, so read it right after
        /// the coroutine that set it.
        /// </summary>
        public Exception Error { get; private set; }

        public AccountPersistenceManager(OAuthProviders provider, OAuthRequestFactory oauthRequestFactory)
        {
            this.provider = provider;
            this.oauthRequestFactory = oauthRequestFactory;
        }

        /// <summary>
        /// LoginFlow treats a ConflictException from this link as the provider identity already
        /// owning another account, and hands that case to the merger.
        /// </summary>
        public IEnumerator PersistAccount(MobileOAuthLoginData credentials)
        {
            var request = oauthRequestFactory.PrepareLinkAccountRequest(credentials);
            yield return request.Send();
            Error = request.Error;
        }

        public IEnumerator DisableAccountPersistence()
        {
            // Unlinking needs no credentials; it names only the provider given to the constructor.
            var request = oauthRequestFactory.PrepareUnlinkAccountRequest(provider);
            yield return request.Send();
            Error = request.Error;
        }
    }

    /// <summary>
    /// When the provider's identity already has an account, that other account becomes the
    /// local one: the player signs in to it and the guest credentials are dropped.
    /// </summary>
    public class OtherToLocalProgressMerger : IProgressMerger
    {
        private readonly SessionProvider sessionProvider;
        private readonly IEmailPasswordCredentialSource emailPasswordCredentialSource;

        public Exception Error { get; private set; }

        public OtherToLocalProgressMerger(SessionProvider sessionProvider, IEmailPasswordCredentialSource emailPasswordCredentialSource, OAuthRequestFactory oauthRequestFactory, OAuthProviders provider)
        {
            this.sessionProvider = sessionProvider;
            this.emailPasswordCredentialSource = emailPasswordCredentialSource;
        }

        public IEnumerator Merge(MobileOAuthLoginData credentials)
        {
            // Signs in with the provider's credentials, so the session moves to the provider's
            // account.
            var request = sessionProvider.PrepareLoginRequest(credentials);
            yield return request.Send();

            Error = request.Error;
            if (Error == null)
            {
                // The stored guest email and password are cleared only after the login succeeds,
                // so a failed merge leaves the guest sign-in usable. After a successful merge, an
                // email/password Login finds nothing stored and creates a new guest account.
                emailPasswordCredentialSource.Reset();
            }
        }
    }
}
