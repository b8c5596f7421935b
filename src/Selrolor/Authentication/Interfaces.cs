using System;
using System.Collections;
using Selrolor.Belvinia;

namespace Selrolor.Authentication
{
    /// <summary>Which account a first start creates before the player links a provider.</summary>
    public enum InitialAccountType
    {
        DeviceAccount,
        TemporaryAccount
    }

    /// <summary>Where the email and password of the local account are kept.</summary>
    public interface IEmailPasswordCredentialSource
    {
        bool Load(out EmailPasswordLoginData credentials);
        void Save(EmailPasswordLoginData credentials);
        void Reset();
    }

    /// <summary>A mobile OAuth provider's sign-in, such as Facebook's.</summary>
    public interface IMobileOauthCredentialSource
    {
        bool TryGetCredentials(out MobileOAuthLoginData credentials, out Exception error);
        IEnumerator RefreshCredentials();
        void SetUserWasAuthenticatedAtLeastOnce();
        bool UserWasAuthenticatedAtLeastOnce();
        void Reset();
    }

    /// <summary>Creates the account a player starts with; Credentials are set on success.</summary>
    public interface IGuestAccountCreator
    {
        EmailPasswordLoginData Credentials { get; }
        Exception Error { get; }
        IEnumerator CreateAccount();
    }

    /// <summary>
    /// Decides what happens when the provider's identity already belongs to another account.
    /// </summary>
    public interface IProgressMerger
    {
        Exception Error { get; }
        IEnumerator Merge(MobileOAuthLoginData credentials);
    }

    public interface ILoginFlow
    {
        Exception LoginError { get; }
        Exception PersistentAccountCreationError { get; }
        Exception PersistentAccountDisableError { get; }
        IEnumerator Login();
        IEnumerator PersistAccount();
        IEnumerator DisableAccountPersistence();
    }

    /// <summary>The player closed the provider's sign-in.</summary>
    public class AuthenticationCanceled : Exception
    {
        public AuthenticationCanceled() : base("Authentication canceled.")
        {
        }
    }

    /// <summary>The provider's SDK answered with an error.</summary>
    public class AuthenticationProviderError : Exception
    {
        public AuthenticationProviderError(string message) : base(message)
        {
        }
    }
}
