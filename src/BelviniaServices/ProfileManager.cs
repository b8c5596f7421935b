/*
 * Finds or creates the backend profile for an account, reports the outcome, and sends partial
 * profile updates. InitializeProfileManager starts a coroutine that runs GetProfileFlow. If the
 * account has no profile, it goes on to CreateProfileFlow. Both paths end in LoadProfileData,
 * which sets Initialized and raises InitializedProfileManager, while a failure in getting or
 * creating raises FailedProfileManagerInitialization instead. Unlike the leaderboard and messaging
 * flows, the flow classes here don't log; ProfileManager logs their errors itself.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class ProfileManager : MonoBehaviour
    {
        /// <summary>
        /// Raised when the profile loads. Subscribe before calling InitializeProfileManager,
        /// because it is invoked only at that moment.
        /// </summary>
        public System.Action InitializedProfileManager;
        /// <summary>
        /// Raised with the exception when getting or creating the profile fails; Initialized then
        /// stays false.
        /// </summary>
        public System.Action<Exception> FailedProfileManagerInitialization;

        public bool Initialized { get; private set; }

        /// <summary>
        /// Returns at once, and the outcome arrives through the two events. StartCoroutine needs
        /// this component to be active.
        /// </summary>
        public void InitializeProfileManager(string accountId)
        {
            StartCoroutine(GetProfile(accountId));
        }

        /// <summary>
        /// Sends only the changed properties: a new Profile carries the identity fields, with
        /// deltaUpdates as its whole property set. An empty delta sends nothing. The update runs in
        /// the background and failures are only logged, so the caller gets no signal.
        /// </summary>
        public void SaveProfile(Profile profile, IDictionary<string, object> deltaUpdates)
        {
            if (deltaUpdates.Count == 0)
            {
                return;
            }

            Profile updateProfile = new Profile()
            {
                AccountId = profile.AccountId,
                Id = profile.Id,
                Properties = deltaUpdates,
                Name = profile.Name
            };

            StartCoroutine(UpdateProfile(updateProfile));
        }

        private void FailedInitialization(Exception exception)
        {
            if (FailedProfileManagerInitialization != null)
            {
                FailedProfileManagerInitialization(exception);
            }
        }

        private IEnumerator GetProfile(string accountId)
        {
            GetProfileFlow flow = new GetProfileFlow();
            yield return flow.GetProfile(accountId);

            if (flow.GetProfileError == null)
            {
                if (flow.ProfileExists)
                {
                    LoadProfileData(flow.Profile);
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, 
                        "Belvinia profile doesn't exist, try to create a new one");

                    // Creation runs as a separate coroutine, so GetProfile ends here.
                    // CreateProfile then reports through LoadProfileData or FailedInitialization
                    // by itself.
                    StartCoroutine(CreateProfile(accountId));
                }
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, flow.GetProfileError.Message);

                FailedInitialization(flow.GetProfileError);
            }
        }


        private IEnumerator CreateProfile(string accountId)
        {
            CreateProfileFlow flow = new CreateProfileFlow();
            yield return flow.CreateProfile(accountId);

            if (flow.CreateProfileError == null)
            {
                LoadProfileData(flow.Profile);
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, flow.CreateProfileError.Message);

                FailedInitialization(flow.CreateProfileError);
            }
        }

        /// <summary>
        /// Virtual: an override that doesn't call the base leaves Initialized false and raises no
        /// InitializedProfileManager.
        /// </summary>
        protected virtual void LoadProfileData(Profile profile)
        {
            Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, "Got profile " + profile.Id);
            this.Initialized = true;
            if (InitializedProfileManager != null)
            {
                this.InitializedProfileManager();
            }
        }

        private IEnumerator UpdateProfile(Profile profile)
        {
            UpdateProfileFlow flow = new UpdateProfileFlow();
            yield return flow.UpdateProfile(profile);

            if (flow.UpdateProfileError == null)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, "Updated profile on belvinia");
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, flow.UpdateProfileError.Message);
            }
        }
    }

    /// <summary>
    /// Looks up profiles for an account. An empty result is not an error: ProfileExists is false
    /// and Profile stays null. If several profiles come back, only the first is kept.
    /// </summary>
    public class GetProfileFlow
    {
        public Exception GetProfileError
        {
            get; private set;
        }

        public bool ProfileExists
        {
            get; private set;
        }

        public Profile Profile
        {
            get; private set;
        }

        public IEnumerator GetProfile(string accountId)
        {
            var getRequest = Registry.ProfileRequestFactory.PrepareGetProfilesRequest(accountId);
            yield return getRequest.Send();

            if (getRequest.IsSuccessful)
            {
                if (getRequest.Result.Count == 0)
                {
                    ProfileExists = false;
                }
                else
                {
                    ProfileExists = true;

                    Profile = getRequest.Result[0];
                }
            }
            else
            {
                GetProfileError = getRequest.Error;
            }
        }
    }

    /// <summary>
    /// Fetches all profiles that match the criteria; a null error means Profiles holds the result.
    /// </summary>
    public class GetProfilesFlow
    {
        public Exception GetProfilesError
        {
            get; private set;
        }

        public IList<Profile> Profiles
        {
            get; private set;
        }

        public IEnumerator GetProfiles(ProfileCriteria criteria)
        {
            var getRequest = Registry.ProfileRequestFactory.PrepareGetProfilesRequest(criteria);
            yield return getRequest.Send();

            if (getRequest.IsSuccessful)
            {
                Profiles = getRequest.Result;
            }
            else
            {
                GetProfilesError = getRequest.Error;
            }
        }
    }

    /// <summary>
    /// Counts the profiles that match the criteria without fetching them.
    /// </summary>
    public class GetProfileCountFlow
    {
        public Exception GetProfileCountError
        {
            get; private set;
        }

        public uint ProfileCount
        {
            get; private set;
        }

        public IEnumerator GetProfileCount(ProfileCriteria criteria)
        {
            var getRequest = Registry.ProfileRequestFactory.PrepareCountProfilesRequest(criteria);
            yield return getRequest.Send();

            if (getRequest.IsSuccessful)
            {
                ProfileCount = getRequest.Result;
            }
            else
            {
                GetProfileCountError = getRequest.Error;
            }
        }
    }

    public class CreateProfileFlow
    {
        /// <summary>
        /// Template label sent with every new profile.
        /// </summary>
        private const string PROFILE_TEMPLATE = "PT_NEWUSER";

        public Exception CreateProfileError
        {
            get; private set;
        }

        public Profile Profile
        {
            get; private set;
        }

        public IEnumerator CreateProfile(string accountId)
        {
            // The default name is "User_" plus ProfileNameGenerator's encoding of the current
            // local time in ticks.
            var playerName = "User_" + ProfileNameGenerator.Encode(System.DateTime.Now.Ticks);

            var profile = new Profile
            {
                TemplateLabel = PROFILE_TEMPLATE,
                AccountId = accountId,
                Name = playerName,
            };
            profile.Properties = new Dictionary<string, object>();
            // The generated name is also stored as a property, so it stays in Properties even if
            // Name is changed later.
            profile.Properties["OriginalName"] = playerName;

            Belvinia.IRequest<Profile> getRequest = Registry.ProfileRequestFactory.PrepareCreateProfileRequest(
                    profile
            );
            yield return getRequest.Send();

            if (getRequest.IsSuccessful)
            {
                Profile = getRequest.Result;
            }
            else
            {
                CreateProfileError = getRequest.Error;
            }
        }
    }


    /// <summary>
    /// Sends the given profile as an update to the profile with its Id. SaveProfile passes one
    /// whose Properties hold only the changed keys.
    /// </summary>
    public class UpdateProfileFlow
    {
        public Exception UpdateProfileError
        {
            get; private set;
        }

        public IEnumerator UpdateProfile(Profile profile)
        {
            var updateRequest = Registry.ProfileRequestFactory.PrepareUpdateProfileRequest(
                    profile.Id,
                    profile
            );
            yield return updateRequest.Send();

            if (!updateRequest.IsSuccessful)
            {
                UpdateProfileError = updateRequest.Error;
            }
        }
    }
}
