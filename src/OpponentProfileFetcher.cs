/*
 * Chooses the opponent profile for a match when ReadyToFetchProfile is raised and stores it in
 * InOutGameExchangeLayer.OpponentProfile. Tournament mode skips the lookup, and a networked match
 * reads the other Photon player's profile JSON. Otherwise a random backend profile is drawn from a
 * batch of up to PROFILE_NUMBER profiles cached in a static list, which is refetched once it
 * empties. Backend failures or an empty batch fall back to an AI profile. The tournament, random
 * and fallback paths raise ReadyToCustomize then ChargeFeeRequest; the Photon path raises only
 * ChargeFeeRequest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Services;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.BelviniaServices;
using DG.Tweening;

namespace Selrolor.WelnoNex
{
    public class OpponentProfileFetcher : MonoBehaviour
    {
        /// <summary>
        /// Static, so the batch is shared by every instance of this component; each profile is
        /// removed from it once used.
        /// </summary>
        public static IList<Profile> selectedProfiles;
        private const int PROFILE_NUMBER = 10;

        private void OnEnable()
        {
            // Subscribed only while the component is enabled, so a disabled fetcher ignores the
            // event.
            GameEventsHub.ReadyToFetchProfile += FetchOpponentProfile;
        }

        private void OnDisable()
        {
            GameEventsHub.ReadyToFetchProfile -= FetchOpponentProfile;
        }

        /// <summary>
        /// Parsed with the invariant culture, so a setting of "0.3" means 0.3 on any device locale;
        /// without the setting the default is returned.
        /// </summary>
        private float GetFacebookMatchProbability(float defaultProbability = 0.5f)
        {
            Setting setting;
            if (UserDataManager.Instance.SettingsManager.TryGetSettingWithLabel("MatchmakingFacebookProbability", out setting))
            {
                return System.Convert.ToSingle(setting.Content.Data, System.Globalization.CultureInfo.InvariantCulture);
            }
            return defaultProbability;
        }

        private void FetchOpponentProfile()
        {
            // If MM is event - skip fetch profile
            if (InOutGameExchangeLayer.GameMode == InGameMode.Tournament)
            {
                GameEventsHub.ReadyToCustomize();
                GameEventsHub.ChargeFeeRequest();
            }
            else if (PhotonNetwork.otherPlayers.Length > 0)
            {
                // Only the first other player is considered; if it has no profile property,
                // nothing further happens here.
                PhotonPlayer other = PhotonNetwork.otherPlayers[0];
                if (other.customProperties.ContainsKey(ConnectionController.PROFILE_DATA_PROPERTY))
                {
                    // The picture request is made before the profile is stored, and its callback
                    // writes into whichever OpponentProfile is current when it arrives.
                    WelnoNexProfileData otherProfile = WelnoNexProfileData.FromJson(other.customProperties[ConnectionController.PROFILE_DATA_PROPERTY] as string);
                    LoadProfilePicture(otherProfile);
                    InOutGameExchangeLayer.OpponentProfile = otherProfile;
                    GameEventsHub.ChargeFeeRequest();
                }
            }
            else
            {
                StartCoroutine(GetRandomProfile());
            }
        }

        private IEnumerator GetRandomProfile()
        {
            // A non-empty cached batch is used without contacting the backend, so the filters
            // below apply only when a new batch is fetched.
            if (selectedProfiles != null && selectedProfiles.Count > 0)
            {
                SelectRandomProfileFromList();
            }
            else
            {
                GetProfileCountFlow profileCountFlow = new GetProfileCountFlow();
                ProfileCriteria criteria = new ProfileCriteria();
                // Excludes the local player's own profile.
                criteria.SetFieldFilter(ProfileFields.Id, UserDataManager.Instance.ProfileManager.UserProfile.Id, FilterOperators.NotEquals);
				// With the configured probability, for example 0.5, about half of new batches are
				// limited to profiles that have a FacebookId.
				if (UnityEngine.Random.value < GetFacebookMatchProbability(0.5f))
				{
					criteria.SetPropertyFilter("FacebookId", null, FilterOperators.NotEquals, null);
				}
                yield return profileCountFlow.GetProfileCount(criteria);
                if (profileCountFlow.GetProfileCountError == null)
                {
                    // The count lets the next step pick a random window within the matching
                    // profiles.
                    yield return SelectRandomProfiles(criteria, profileCountFlow.ProfileCount);
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, profileCountFlow.GetProfileCountError.Message);
                    CreateAIProfileData();
                }
            }
        }

        private IEnumerator SelectRandomProfiles(ProfileCriteria criteria, uint profileCount)
        {
            GetProfilesFlow getProfilesFlow = new GetProfilesFlow();
            criteria.Limit = PROFILE_NUMBER;
            // Random window of PROFILE_NUMBER profiles: with 250 matches the offset is drawn
            // between 0f and 240f and truncated to a whole number. With 10 or fewer matches the
            // offset is 0 and all of them are fetched.
            criteria.Offset = profileCount > PROFILE_NUMBER ? (uint)UnityEngine.Random.Range(0f, (profileCount - PROFILE_NUMBER)) : 0u;
            yield return getProfilesFlow.GetProfiles(criteria);
            if (getProfilesFlow.GetProfilesError == null)
            {
                // Replaces the cached batch; an empty result leads to the AI fallback in
                // SelectRandomProfileFromList.
                selectedProfiles = getProfilesFlow.Profiles;
                SelectRandomProfileFromList();
            }
            else
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getProfilesFlow.GetProfilesError.Message);
                CreateAIProfileData();
            }
        }


        private void SelectRandomProfileFromList()
        {
            if (selectedProfiles != null && selectedProfiles.Count > 0)
            {
                int randomProfileIndex = UnityEngine.Random.Range(0, selectedProfiles.Count);
                WelnoNexProfileData opponentProfile = new WelnoNexProfileData(selectedProfiles[randomProfileIndex]);
                // Removed so the same profile is not drawn again from this batch.
                selectedProfiles.RemoveAt(randomProfileIndex);

                // The skin follows the local player's isMale flag, and solo mode overrides it to
                // Male.
                if (UserDataManager.Instance.ProfileManager.UserProfile.isMale)
                {
                    opponentProfile.CustomizationSkin = "Male";
                }
                else
                {
                    opponentProfile.CustomizationSkin = "Female";
                }
                if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode) {
                    opponentProfile.CustomizationSkin = "Male";
                }

                InOutGameExchangeLayer.OpponentProfile = opponentProfile;
                // In solo mode the stored profile is replaced by the saga map profile built from
                // solo-mode values, and no picture is loaded.
                if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
                {
                    InOutGameExchangeLayer.OpponentProfile = CreateSagaMapProfile();
                }
                else
                {
                    LoadProfilePicture(opponentProfile);
                }
                GameEventsHub.ReadyToCustomize();
                // ChargeFeeRequest follows ReadyToCustomize after a two-second DOTween delay, on
                // this path only.
                DOVirtual.DelayedCall(2f, () =>
                {
                    GameEventsHub.ChargeFeeRequest();
                });
            }
            else
            {
                CreateAIProfileData();
            }
        }

        /// <summary>
        /// Fallback for backend errors or an empty batch: OpponentProfile is cleared first, then
        /// set to the solo-mode profile or to a default AI profile.
        /// </summary>
        private void CreateAIProfileData()
        {
            InOutGameExchangeLayer.OpponentProfile = null;
            if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                InOutGameExchangeLayer.OpponentProfile = CreateSagaMapProfile();
            }
            else
            {
                InOutGameExchangeLayer.OpponentProfile = new WelnoNexAIProfileData();
            }
            GameEventsHub.ReadyToCustomize();
            GameEventsHub.ChargeFeeRequest();
        }

        /// <summary>
        /// Builds an AI profile from the solo-mode opponent values held statically in
        /// InOutGameExchangeLayer.
        /// </summary>
        private static WelnoNexAIProfileData CreateSagaMapProfile()
        {
            WelnoNexAIProfileData sagaMapProfileData = new WelnoNexAIProfileData();

            sagaMapProfileData.Name = InOutGameExchangeLayer.SoloMode_OpponentName;
            sagaMapProfileData.FacebookPicture = InOutGameExchangeLayer.SoloMode_OpponentAvatar;
            sagaMapProfileData.CountryLocale = InOutGameExchangeLayer.SoloMode_OpponentCountryLocale;

            sagaMapProfileData.CustomizationHairMale = InOutGameExchangeLayer.SoloModo_CustomizationHairMale;
            sagaMapProfileData.CustomizationHatMale = InOutGameExchangeLayer.SoloModo_CustomizationHatMale;
            sagaMapProfileData.CustomizationShirtMale = InOutGameExchangeLayer.SoloModo_CustomizationShirtMale;
            sagaMapProfileData.CustomizationSkin = InOutGameExchangeLayer.SoloModo_CustomizationSkin;
            sagaMapProfileData.CustomizationTrousersMale = InOutGameExchangeLayer.SoloModo_CustomizationTrousersMale;
            sagaMapProfileData.CustomizationShoesMale = InOutGameExchangeLayer.SoloModo_CustomizationShoesMale;
            sagaMapProfileData.CustomizationWristbandsMale = InOutGameExchangeLayer.SoloModo_CustomizationWristbandsMale;
            sagaMapProfileData.EquippedRacket = InOutGameExchangeLayer.SoloModo_CustomizationRacket;

            return sagaMapProfileData;
        }

        private void LoadProfilePicture(WelnoNexProfileData profile)
        {
            // Profiles without a FacebookId keep whatever picture they already have.
            if(!string.IsNullOrEmpty(profile.FacebookId))
            {
                FacebookManager.GetAnyUserPicture(profile.FacebookId, OnRemoteUserpicLoaded, OnRemoteUserpicLoadingFailed);
            }
        }

        private void OnRemoteUserpicLoaded(UnityEngine.Sprite sprite)
        {
            // Writes to the current OpponentProfile, not to the profile that requested the
            // picture.
            InOutGameExchangeLayer.OpponentProfile.FacebookPicture = sprite;
        }

        private void OnRemoteUserpicLoadingFailed(string error)
        {
            UnityEngine.Debug.LogError("OpponentProfileFetcher.OnRemoteUserpicLoadingFailed: " + error);
        }
    }
}
