/*
 * Drives sign-in: StartAuthenticationProcess initializes the Facebook SDK, then builds a login
 * flow from the settings component and runs it as a coroutine. On success it picks Login or
 * LoginWithFacebook and starts the profile load and the server-time fetch in parallel. The profile
 * callback chains the Facebook data, inventory and accelerated-resource loads. Each callback sets
 * a flag and calls CheckAuthenticationProgress, which raises CompletedAuthentication once every
 * flag the current operation needs is set. Failures show a retry popup that reruns only the failed
 * step, and persist/disable reuse the loginFlow built by an earlier login.
 */
using I2.Loc;
using Selrolor.Authentication;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Protocol.JSON;
using Selrolor.Belvinia.Services;
using Selrolor.Belvinia.Services.Admin;
using Selrolor.WelnoNex.UI;
using System;
using System.Collections;
using System.Net;
using UnityEngine;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class AuthenticationManager : MonoBehaviour
    {
        public Action CompletedAuthentication;
        public Action<Exception> CompletedCreatePersistentAccount;
        public Action<Exception> CompletedDisablePersistentAccount;

        /// <summary>
        /// Serialized, but RunInitializeResourcesFlow replaces it with a newly added component on
        /// each run and destroys that component after it succeeds.
        /// </summary>
        [SerializeField] private AcceleratedResourceInitializerManager acceleratedResourceManager;

        private UserDataManager userDataManager;

        /// <summary>
        /// Filled in Start from the AuthenticationFlowWithFacebookSettings component, so that
        /// component must sit on the same GameObject before RunLoginFlow calls Build.
        /// </summary>
        private AuthenticationFlowSettings Settings;
        /// <summary>
        /// Assigned only in RunLoginFlow; PersistAccount and DisableAccountPersistence read its
        /// results, so they need a login to have run first.
        /// </summary>
        private ILoginFlow loginFlow;
        /// <summary>
        /// Selects which flags CheckAuthenticationProgress requires. It keeps its last value, so
        /// after PersistAccount it stays Persist.
        /// </summary>
        private AuthenticationOperation operation;

        /// <summary>
        /// Completion flags are set to true as data arrives; Persist resets the ones it waits for
        /// before reloading the profile.
        /// </summary>
        bool receivedServerTime;

        /// <summary>
        /// Set by the profile, inventory and accelerated-resource success callbacks; PersistAccount
        /// clears the first two before reloading.
        /// </summary>
        bool initializedProfile;
        bool initializedInventory;
        bool initializedAcceleratedResources;

        /// <summary>
        /// These three are only set when FB.IsLoggedIn is true at profile load, so plain Login
        /// never waits for them.
        /// </summary>
        bool receivedFacebookName;
        bool receivedFacebookPicture;
        bool initializedFriendList;

        /// <summary>
        /// The subscriptions must exist before StartAuthenticationProcess runs, because the
        /// completion flags are set only by these handlers.
        /// </summary>
        void Start()
        {
            userDataManager = UserDataManager.Instance;

            userDataManager.ProfileManager.InitializedProfileManager += OnInitializedProfileManager;
            userDataManager.ProfileManager.FailedProfileManagerInitialization += OnFailedProfileManagerInitialization;

            userDataManager.InventoryManager.InitializedInventoryManager += OnInitializedInventoryManager;
            userDataManager.InventoryManager.FailedInventoryManagerInitialization += OnFailedInventoryManagerInitialization;

            userDataManager.FriendListManager.InitializedFriendListManager += OnInitializedFriendListManager;

            Settings = GetComponent<AuthenticationFlowWithFacebookSettings>();
        }

        #region API
        
        /// <summary>
        /// Facebook is initialized before the login flow so that FB.IsLoggedIn is meaningful when
        /// OnUserAuthenticated picks the operation.
        /// </summary>
        public void StartAuthenticationProcess()
        {
            InitFacebook();
        }

        /// <summary>
        /// Needs loginFlow from a previous login; the outcome arrives through
        /// CompletedCreatePersistentAccount.
        /// </summary>
        public void StartPersistAcount()
        {
            StartCoroutine(PersistAccount());
        }

        public void StartDisableAccountPersistence()
        {
            StartCoroutine(DisableAccountPersistence());
        }

        /// <summary>
        /// Clears the stored Facebook credentials for the application id and the Facebook fields on
        /// the local profile, without calling the server.
        /// </summary>
        public void ClearPersistentAccountInfo()
        {
            FacebookCredentialsProvider facebookCredentialsProvider = new FacebookCredentialsProvider(Registry.ApplicationId);
            facebookCredentialsProvider.Reset();

            UserDataManager.Instance.ProfileManager.UserProfile.ResetFacebookProfileInfo();
        }

        #endregion

        private enum AuthenticationOperation
        {
            Login,
            LoginWithFacebook,
            Persist
        }

        /// <summary>
        /// Runs after every flag change, so completion fires from whichever callback arrives last.
        /// Example for Login: server time, profile and inventory are set but resources are not, so
        /// nothing happens; when OnInitializedAcceleratedResourceManager sets the fourth flag,
        /// AuthenticationCompleted runs.
        /// </summary>
        private void CheckAuthenticationProgress()
        {
            switch (operation)
            {
                case AuthenticationOperation.Login:

                    if (receivedServerTime && initializedProfile && initializedInventory && initializedAcceleratedResources)
                    {
                        AuthenticationCompleted();
                    }
                    break;

                case AuthenticationOperation.LoginWithFacebook:

                    if (receivedServerTime && initializedProfile && initializedInventory && initializedAcceleratedResources && receivedFacebookName && receivedFacebookPicture && initializedFriendList)
                    {
                        AuthenticationCompleted();
                    }
                    break;

                case AuthenticationOperation.Persist:

                    // Persist waits for the reloaded profile and inventory and for the Facebook
                    // name, picture and friend list; the profile flag is cleared once reported.
                    if (initializedProfile && initializedInventory && receivedFacebookName && receivedFacebookPicture && initializedFriendList)
                    {
                        // Clearing it means later checks during the same reload, such as from the
                        // accelerated-resource callback, cannot report success again before the
                        // next profile load.
                        initializedProfile = false;
                        Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, $"Successfully enabled account persistence");

                        if (CompletedCreatePersistentAccount != null) CompletedCreatePersistentAccount(null);
                    }
                    break;

                default:
                    break;
            }
        }

        private void AuthenticationCompleted()
        {
            if (CompletedAuthentication != null) CompletedAuthentication();
        }

        private void InitFacebook()
        {
            // The SDK calls InitFacebookCallback when initialization ends, whether it succeeded or
            // not.
            Facebook.Unity.FB.Init(InitFacebookCallback);
        }

        private void InitFacebookCallback()
        {
            if (Facebook.Unity.FB.IsInitialized)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, $"Facebook initialized properly");

                Facebook.Unity.FB.ActivateApp();

                RunLoginFlow();
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Critical, $"Facebook initialization failed");

                // Retry calls InitFacebook again, restarting the whole chain from SDK
                // initialization.
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, "Facebook initialization failed", ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, InitFacebook);
            }
        }

        private void RunLoginFlow()
        {
            // A new flow is built on every run, including popup retries, so no error state carries
            // over from a failed attempt.
            loginFlow = Settings.Build();

            StartCoroutine(Authenticate());
        }

        IEnumerator Authenticate()
        {
            // Login's outcome is not returned; AuthenticationFinished reads it from
            // loginFlow.LoginError after the coroutine ends.
            yield return loginFlow.Login();

            AuthenticationFinished();
        }

        private void AuthenticationFinished()
        {
            if (loginFlow.LoginError == null)
            {
                OnUserAuthenticated();
            }
            else
            {
                OnUserAuthenticationFailed(loginFlow.LoginError);
            }
        }

        private void OnUserAuthenticated()
        {
            var session = Registry.SessionProvider.Session;
            // The session properties only affect the log message: both keys present means an OAuth
            // login, anything else is logged as email and password.
            var isAccessTokenPresent = session.Properties != null && session.Properties.ContainsKey("access_token");
            var isOAuthProviderNameIsPresent = session.Properties != null && session.Properties.ContainsKey("oauth_provider_name");
            if (isAccessTokenPresent && isOAuthProviderNameIsPresent)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, $"Successfully loged in using OAuth provider.");
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, $"Successfully loged in using email and password.");
            }

            // The Facebook login state at this moment decides whether completion also waits for
            // the Facebook name, picture and friend list.
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                operation = AuthenticationOperation.LoginWithFacebook;
            }
            else
            {
                operation = AuthenticationOperation.Login;
            }

            // The profile load and the server-time fetch run concurrently. The profile callback
            // then starts inventory, resources and Facebook data.
            userDataManager.ProfileManager.InitializeProfileManager(session.AccountId);

            RunGetServerTimeFlow();
        }

        private void OnUserAuthenticationFailed(System.Exception error)
        {
            string errorMessage = string.Empty;
            // Every branch below keeps the Critical severity; only the message differs by
            // exception type.
            var logSeverity = LogSeverity.Critical;
            if (error is ServerUnreachableException)
            {
                errorMessage = "Server is unreachable. Please try again later.";
            }
            else if (error is ProtocolBrokenException)
            {
                errorMessage = "Server responded in unexpected way. Please contact support.";
            }
            else if (error is AuthenticationCanceled)
            {
                errorMessage = "User canceled authentication.";
            }
            else if (error is AuthenticationProviderError)
            {
                errorMessage = "Provider's SDK failure.";
            }
            else
            {
                // Unrecognized exceptions fall through here, and their Message is shown to the
                // user.
                errorMessage = $"Failed to login using login flow: {error.Message}";
            }

            Registry.Log.Log(BelviniaManager.LOG_CHANNEL, logSeverity, errorMessage);
            // Retry reruns RunLoginFlow, which builds a fresh flow without re-initializing
            // Facebook.
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, errorMessage, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, RunLoginFlow);
        }

        private void RunInitializeResourcesFlow()
        {
            // Handlers are attached before Initialize so that a synchronous success or failure is
            // still caught.
            acceleratedResourceManager = gameObject.AddComponent<AcceleratedResourceInitializerManager>();
            acceleratedResourceManager.InitializedAccelerateResourceManager += OnInitializedAcceleratedResourceManager;
            acceleratedResourceManager.FailedInitializeAcceleratedResourceManager += OnFailedAcceleratedResourceManagerInitialization;
            acceleratedResourceManager.Initialize();
        }

        #region UserDataManager

        /// <summary>
        /// Inventory and resources start only after the profile exists, and Facebook data loads
        /// only for a Facebook-logged-in user.
        /// </summary>
        private void OnInitializedProfileManager()
        {
            initializedProfile = true;

            if (Facebook.Unity.FB.IsLoggedIn)
            {
                LoadFacebookData();
            }

            userDataManager.InventoryManager.InitializeInventoryManager();
            RunInitializeResourcesFlow();
        }

        private void OnFailedProfileManagerInitialization(Exception exception)
        {
            // The retry reads AccountId from the current session at click time rather than
            // capturing it now.
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, () => userDataManager.ProfileManager.InitializeProfileManager(Registry.SessionProvider.Session.AccountId));
        }

        private void OnInitializedInventoryManager()
        {
            initializedInventory = true;

            CheckAuthenticationProgress();
        }

        private void OnFailedInventoryManagerInitialization(Exception exception)
        {
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, () => userDataManager.InventoryManager.InitializeInventoryManager());
        }

        /// <summary>
        /// No failure handler is subscribed for the friend list, so this flag stays false until a
        /// success arrives.
        /// </summary>
        private void OnInitializedFriendListManager()
        {
            initializedFriendList = true;

            CheckAuthenticationProgress();
        }

        private void OnInitializedAcceleratedResourceManager()
        {
            initializedAcceleratedResources = true;

            // The check runs before the component is destroyed. The social-platform and
            // profile-value initializations that follow are not awaited by any completion flag.
            CheckAuthenticationProgress();

            Destroy(acceleratedResourceManager);

            userDataManager.SocialPlatformManager.InitializeSocialPlatformManager();
            userDataManager.ProfileManager.InitializeProfileValues();
        }

        private void OnFailedAcceleratedResourceManagerInitialization(Exception exception)
        {
            // Retry reuses the same component instance, which stays alive until a later success
            // destroys it.
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, exception.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, acceleratedResourceManager.Initialize);
        }

        #endregion

        #region ServerTime

        private void RunGetServerTimeFlow()
        {
            // A new flow object per attempt, so a retry starts without the previous error.
            GetServerTimeFlow flow = new GetServerTimeFlow();

            StartCoroutine(GetServerTime(flow));
        }

        private IEnumerator GetServerTime(GetServerTimeFlow flow)
        {
            yield return flow.GetServerTime();

            if (flow.GetServerTimeError == null)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, $"Got server time");

                // The time is stored before the flag is set, so anything reacting to completion
                // sees the server time.
                userDataManager.SetCurrentTime(flow.ServerTime);
                receivedServerTime = true;

                CheckAuthenticationProgress();
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Critical, flow.GetServerTimeError);
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, flow.GetServerTimeError, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, RunGetServerTimeFlow);
            }
        }

        #endregion

        private void LoadFacebookData()
        {
            // FacebookId comes from the SDK's current access token, which exists because
            // FB.IsLoggedIn was checked by the caller.
            UserDataManager.Instance.ProfileManager.UserProfile.FacebookId = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;

            GetFacebookName();
            GetFacebookPicture();

            // Friend-list loading starts alongside the name and picture requests; each result
            // reports back through its own flag.
            UserDataManager.Instance.FriendListManager.InitializeFriendListManager();
        }

        private void GetFacebookName()
        {
            FacebookManager.GetName(GetFacebookNameSuccess, GetFacebookNameError);
        }

        private void GetFacebookPicture()
        {
            FacebookManager.GetPicture(GetFacebookPictureSuccess, GetFacebookPictureError);
        }

        private void GetFacebookNameSuccess(string name)
        {
            // The Facebook name overwrites the profile's Name field.
            UserDataManager.Instance.ProfileManager.UserProfile.Name = name;
            receivedFacebookName = true;

            CheckAuthenticationProgress();
        }

        private void GetFacebookNameError(string error)
        {
            Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Critical, error);
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, error, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, GetFacebookName);
        }

        private void GetFacebookPictureSuccess(Sprite picture)
        {
            UserDataManager.Instance.ProfileManager.UserProfile.FacebookPicture = picture;
            receivedFacebookPicture = true;

            CheckAuthenticationProgress();
        }

        private void GetFacebookPictureError(string error)
        {
            Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Critical, error);
            // Retry repeats only the picture request; the name and friend-list results already
            // gathered are kept.
            PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, error, ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, GetFacebookPicture);
        }

        private IEnumerator PersistAccount()
        {
            // Set before the yield so that every check from here on uses the Persist condition.
            operation = AuthenticationOperation.Persist;
            yield return loginFlow.PersistAccount();

            if (loginFlow.PersistentAccountCreationError == null) // success
            {
                // Only the flags the Persist condition tests are cleared. Server time and
                // accelerated resources keep their values because Persist does not check them.
                initializedProfile = initializedInventory = false;
                receivedFacebookName = receivedFacebookPicture = initializedFriendList = false;
                // The profile reload restarts the profile callback chain, which refills the
                // cleared flags and ends in CheckAuthenticationProgress reporting success.
                userDataManager.ProfileManager.InitializeProfileManager(Registry.SessionProvider.Session.AccountId);
            }
            else // error
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Critical, loginFlow.PersistentAccountCreationError.Message);
                // On failure, flags and data are left as they were, and listeners receive the
                // exception object itself.
                if (CompletedCreatePersistentAccount != null) CompletedCreatePersistentAccount(loginFlow.PersistentAccountCreationError);
            }
        }

        /// <summary>
        /// Does not change operation or any completion flags; the result is reported only through
        /// CompletedDisablePersistentAccount.
        /// </summary>
        private IEnumerator DisableAccountPersistence()
        {
            yield return loginFlow.DisableAccountPersistence();

            if (loginFlow.PersistentAccountDisableError == null) // success
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, $"Successfully disabled account persistence");

                // Local Facebook profile info is cleared only after the server confirms, before
                // listeners are notified.
                UserDataManager.Instance.ProfileManager.UserProfile.ResetFacebookProfileInfo();

                if (CompletedDisablePersistentAccount != null) CompletedDisablePersistentAccount(null);
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Critical, loginFlow.PersistentAccountDisableError.Message);

                if (CompletedDisablePersistentAccount != null) CompletedDisablePersistentAccount(loginFlow.PersistentAccountDisableError);
            }
        }
    }
}
