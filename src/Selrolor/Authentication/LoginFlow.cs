/*
 * Runs sign-in and OAuth account linking as coroutines built from the credential sources, the
 * session provider, the guest creator, the persistence manager and the merger. Each public
 * coroutine clears or overwrites its own error property and leaves it null on success, so callers
 * yield on it and then read that property. The OAuth source's authenticated-once flag, set by
 * PersistAccount, chooses between the two login paths.
 */
using System;
using System.Collections;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Services;

namespace Selrolor.Authentication
{
    /// <summary>
    /// Signs the player in: with the OAuth provider once the account has been linked to it,
    /// otherwise with the stored email and password, creating the guest account on the first run.
    /// </summary>
    public class LoginFlow : ILoginFlow
    {
        private readonly IEmailPasswordCredentialSource emailPasswordCredentialSource;
        private readonly IMobileOauthCredentialSource oauthCredentialSource;
        private readonly SessionProvider sessionProvider;
        private readonly IGuestAccountCreator guestAccountCreator;
        private readonly AccountPersistenceManager accountPersistenceManager;
        private readonly IProgressMerger progressMerger;

        public Exception LoginError { get; private set; }
        public Exception PersistentAccountCreationError { get; private set; }
        public Exception PersistentAccountDisableError { get; private set; }

        /// <summary>
        /// With this constructor only the email/password login works. PersistAccount and
        /// DisableAccountPersistence need the full constructor, because they call the OAuth source,
        /// the persistence manager and the merger without checks.
        /// </summary>
        public LoginFlow(IEmailPasswordCredentialSource emailPasswordCredentialSource, SessionProvider sessionProvider, string applicationId, IGuestAccountCreator guestAccountCreator)
            : this(emailPasswordCredentialSource, null, sessionProvider, applicationId, guestAccountCreator, null, null)
        {
        }

        public LoginFlow(IEmailPasswordCredentialSource emailPasswordCredentialSource, IMobileOauthCredentialSource oauthCredentialSource, SessionProvider sessionProvider, string applicationId,
            IGuestAccountCreator guestAccountCreator, AccountPersistenceManager accountPersistenceManager, IProgressMerger progressMerger)
        {
            this.emailPasswordCredentialSource = emailPasswordCredentialSource;
            this.oauthCredentialSource = oauthCredentialSource;
            this.sessionProvider = sessionProvider;
            this.guestAccountCreator = guestAccountCreator;
            this.accountPersistenceManager = accountPersistenceManager;
            this.progressMerger = progressMerger;
        }

        public IEnumerator Login()
        {
            // Cleared first so that an error from an earlier attempt does not linger; each failing
            // step below sets it again.
            LoginError = null;

            // The OAuth path is taken only after a successful link has marked the source. It never
            // falls back to email and password, even when the provider gives no credentials.
            if (oauthCredentialSource != null && oauthCredentialSource.UserWasAuthenticatedAtLeastOnce())
            {
                MobileOAuthLoginData oauthCredentials = null;
                // The callbacks copy the result out of the nested coroutine, which cannot return a
                // value.
                yield return GetOAuthCredentials(result => oauthCredentials = result, error => LoginError = error);
                if (LoginError == null)
                {
                    yield return Send(sessionProvider.PrepareLoginRequest(oauthCredentials), error => LoginError = error);
                }
                yield break;
            }

            EmailPasswordLoginData credentials;
            // Nothing stored means a first run or credentials cleared by a merge. The guest
            // account is created and its credentials saved before logging in, so the next start
            // loads them instead of creating another account.
            if (!emailPasswordCredentialSource.Load(out credentials))
            {
                yield return guestAccountCreator.CreateAccount();
                if (guestAccountCreator.Error != null)
                {
                    // Nothing is saved on failure, so the next Login tries to create the account
                    // again.
                    LoginError = guestAccountCreator.Error;
                    yield break;
                }
                credentials = guestAccountCreator.Credentials;
                emailPasswordCredentialSource.Save(credentials);
            }

            yield return Send(sessionProvider.PrepareLoginRequest(credentials), error => LoginError = error);
        }

        /// <summary>
        /// Links the signed-in account to the OAuth provider; when the provider's identity already
        /// has an account, the progress merger decides which account the player keeps.
        /// </summary>
        public IEnumerator PersistAccount()
        {
            PersistentAccountCreationError = null;

            MobileOAuthLoginData oauthCredentials = null;
            yield return GetOAuthCredentials(result => oauthCredentials = result, error => PersistentAccountCreationError = error);
            if (PersistentAccountCreationError != null)
            {
                yield break;
            }

            yield return accountPersistenceManager.PersistAccount(oauthCredentials);
            // On a conflict the merger decides, and its Error replaces the link error. Any other
            // outcome, success included, copies the link error as is.
            if (accountPersistenceManager.Error is ConflictException)
            {
                yield return progressMerger.Merge(oauthCredentials);
                PersistentAccountCreationError = progressMerger.Error;
            }
            else
            {
                PersistentAccountCreationError = accountPersistenceManager.Error;
            }

            if (PersistentAccountCreationError == null)
            {
                // Marking the source switches later Login calls to the OAuth path, after a direct
                // link and after a merge alike.
                oauthCredentialSource.SetUserWasAuthenticatedAtLeastOnce();
            }
        }

        public IEnumerator DisableAccountPersistence()
        {
            yield return accountPersistenceManager.DisableAccountPersistence();
            PersistentAccountDisableError = accountPersistenceManager.Error;

            // The OAuth source is reset only when the unlink succeeded; after a failed unlink it
            // stays as it was.
            if (PersistentAccountDisableError == null)
            {
                oauthCredentialSource.Reset();
            }
        }

        private IEnumerator GetOAuthCredentials(Action<MobileOAuthLoginData> success, Action<Exception> failure)
        {
            // Refreshing first lets TryGetCredentials read the provider's latest sign-in.
            yield return oauthCredentialSource.RefreshCredentials();

            MobileOAuthLoginData credentials;
            Exception error;
            if (oauthCredentialSource.TryGetCredentials(out credentials, out error))
            {
                success(credentials);
            }
            else
            {
                // A provider that reports neither credentials nor an error still produces a
                // failure, so callers never go on with null credentials.
                failure(error ?? new AuthenticationProviderError("No credentials from the provider."));
            }
        }

        /// <summary>
        /// Waits for any request and reports only failures, so on success the caller's error
        /// property stays null.
        /// </summary>
        private static IEnumerator Send<T>(IRequest<T> request, Action<Exception> failure)
        {
            yield return request.Send();
            if (!request.IsSuccessful)
            {
                failure(request.Error);
            }
        }
    }
}
