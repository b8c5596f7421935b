/*
 * Wraps a backend Profile and exposes its Properties dictionary as typed game values. Getters read
 * through GetPropertyValueOrDefault. Setters call SetPropertyValue, which writes the dictionary
 * and records the key in deltaUpdates. SaveChanges sends the recorded keys through the
 * ProfileManager, when one was given, and then clears them. Several setters can therefore pass
 * save false, and one later save sends everything together. Dates are stored as tick counts and
 * lists as IList values; ToJson and FromJson turn the profile into one flat JSON object and back.
 */
using Prime31;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.WelnoNex.SagaMap.DataStructures;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// A player's profile. Values live in the backend profile's Properties under the member's
    /// name; the local player's changes are sent to the backend as deltas, while other players'
    /// profiles only change locally.
    /// </summary>
    public class WelnoNexProfileData : WelnoNexProfileBaseData
    {
        /// <summary>
        /// Keys for the account fields in the flat JSON. The two achievement prefixes have an
        /// achievement label appended to form a property key.
        /// </summary>
        private const string ID_KEY = "Id";
        private const string ACCOUNT_ID_KEY = "AccountId";
        private const string NAME_KEY = "Name";
        private const string ACHIEVEMENT_PROGRESS_KEY = "AchievementProgress_";
        private const string ACHIEVEMENT_STATE_KEY = "AchievementState_";

        public Profile Profile { get; private set; }

        /// <summary>
        /// These are public delegate fields, not events, so any holder can replace them as well as
        /// invoke them.
        /// </summary>
        public Action<WelnoNexProfileData> ProfileUpdated;
        public Action<CustomizationCategories> UpdatedEquipment;

        private readonly ProfileManager profileManager;
        /// <summary>
        /// Keys changed since the last save, each with its latest value; a key set twice before a
        /// save is sent once.
        /// </summary>
        private readonly Dictionary<string, object> deltaUpdates = new Dictionary<string, object>();
        private Sprite facebookPicture;

        public WelnoNexProfileData(Profile profile)
        {
            // Without a manager, changes stay local and Properties is left as given, which may be
            // null.
            Profile = profile;
        }

        /// <summary>
        /// The local player's profile, saved through the given manager.
        /// </summary>
        public WelnoNexProfileData(Profile profile, ProfileManager profileManager)
            : this(profile)
        {
            this.profileManager = profileManager;

            // Only the manager-backed profile gets an empty dictionary here. The readers below
            // still check for null, because the other constructor does not create one.
            if (Profile.Properties == null)
            {
                Profile.Properties = new Dictionary<string, object>();
            }
        }

        #region Serialization

        /// <summary>
        /// One flat JSON object: the properties plus the profile's id, account id and name.
        /// </summary>
        public static string ToJson(WelnoNexProfileData profileData)
        {
            // Works on a copy, so the three account keys added below never reach
            // Profile.Properties.
            Dictionary<string, object> data = profileData.Profile.Properties != null
                ? new Dictionary<string, object>(profileData.Profile.Properties)
                : new Dictionary<string, object>();

            // These overwrite properties of the same names, such as the "Name" property the Name
            // setter writes.
            data[ID_KEY] = profileData.Profile.Id;
            data[ACCOUNT_ID_KEY] = profileData.Profile.AccountId;
            data[NAME_KEY] = profileData.Profile.Name;

            return Json.encode(data);
        }

        public static WelnoNexProfileData FromJson(string json)
        {
            // Reading the three account keys through the indexer throws KeyNotFoundException if
            // any of them is missing from the JSON.
            Dictionary<string, object> data = Json.decode<Dictionary<string, object>>(json);

            Profile profile = new Profile()
            {
                Id = data[ID_KEY] as string,
                AccountId = data[ACCOUNT_ID_KEY] as string,
                Name = data[NAME_KEY] as string
            };
            // Name is not removed, so it stays among the properties as well, where the Name setter
            // also keeps it.
            data.Remove(ID_KEY);
            data.Remove(ACCOUNT_ID_KEY);
            profile.Properties = data;

            // Built without a manager, so a profile read from JSON changes only locally.
            return new WelnoNexProfileData(profile);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Converts the stored value with Convert.ChangeType; a missing key gives the type's default.
        /// </summary>
        public T GetPropertyValueOrDefault<T>(string key)
        {
            return GetPropertyValueOrDefault<T>(key, default(T));
        }

        public T GetPropertyValueOrDefault<T>(string key, T defaultValue)
        {
            object value;
            if (Profile.Properties != null && Profile.Properties.TryGetValue(key, out value))
            {
                // Converts between numeric types, so a stored long 5 read as uint gives 5. A
                // stored null gives null for a reference type but throws for a value type, and a
                // value that does not convert throws.
                return (T)Convert.ChangeType(value, typeof(T));
            }

            return defaultValue;
        }

        /// <summary>
        /// Stores the value and marks it changed; with save set, every change marked so far is sent.
        /// </summary>
        public void SetPropertyValue(string key, object value, bool save)
        {
            if (Profile.Properties == null)
            {
                Profile.Properties = new Dictionary<string, object>();
            }

            Profile.Properties[key] = value;
            // The key is recorded even when the value equals the stored one, so it is still sent
            // on the next save.
            deltaUpdates[key] = value;

            if (save)
            {
                SaveChanges();
            }
        }

        private void SaveChanges()
        {
            // Other players' profiles have no manager and are never saved.
            if (profileManager != null && deltaUpdates.Count > 0)
            {
                // A copy is sent because deltaUpdates is cleared right after this.
                profileManager.SaveProfile(Profile, new Dictionary<string, object>(deltaUpdates));
            }

            // Cleared even when nothing was sent, so a profile without a manager does not pile up
            // changes.
            deltaUpdates.Clear();
        }

        private IList GetListValue(string key)
        {
            object value;
            // A stored value that is not a list reads as an empty list.
            if (Profile.Properties != null && Profile.Properties.TryGetValue(key, out value) && value is IList)
            {
                return (IList)value;
            }

            // When a list is stored, that same instance is returned, so adding to it changes
            // Properties at once without marking anything to save. A new empty list is not stored
            // at all.
            return new List<object>();
        }

        private DateTime GetDateValue(string key)
        {
            // Holds DateTime.Ticks. A missing key gives 0 ticks, which is DateTime.MinValue, the
            // value the saga map code treats as "not set".
            return new DateTime(GetPropertyValueOrDefault<long>(key));
        }

        private void SetDateValue(string key, DateTime value)
        {
            // Stores the tick count, not the DateTime, so the JSON holds a plain number and the
            // DateTime's Kind is not kept.
            SetPropertyValue(key, value.Ticks, true);
        }

        #endregion

        public void NotifyProfileUpdate()
        {
            if (ProfileUpdated != null)
            {
                ProfileUpdated(this);
            }

            // The profile's own delegate fires before the base class notification.
            NotifyBaseProfileUpdated();
        }

        #region Account

        public string Id
        {
            get { return Profile.Id; }
        }

        public string AccountId
        {
            get { return Profile.AccountId; }
        }

        public override string Name
        {
            get { return Profile.Name; }
            set
            {
                Profile.Name = value;
                // Also stored as the "Name" property, so the change is sent as a delta and
                // included in ToJson.
                SetPropertyValue("Name", value, true);
            }
        }

        public override Sprite FacebookPicture
        {
            get { return facebookPicture; }
            // The picture is kept only in memory and never goes into Properties.
            set { facebookPicture = value; }
        }

        public string FacebookId
        {
            get { return GetPropertyValueOrDefault<string>("FacebookId"); }
            set { SetPropertyValue("FacebookId", value, true); }
        }

        public override string CountryLocale
        {
            get { return GetPropertyValueOrDefault<string>("CountryLocale"); }
            set { SetPropertyValue("CountryLocale", value, true); }
        }

        public bool IsPremium
        {
            get { return GetPropertyValueOrDefault<bool>("IsPremium"); }
            set { SetPropertyValue("IsPremium", value, true); }
        }

        public string FriendListId
        {
            get { return GetPropertyValueOrDefault<string>("FriendListId"); }
            set { SetPropertyValue("FriendListId", value, true); }
        }

        public bool HasFriendList()
        {
            return !string.IsNullOrEmpty(FriendListId);
        }

        public string ClanId
        {
            // A missing clan reads as an empty string, never null.
            get { return GetPropertyValueOrDefault<string>("ClanId") ?? string.Empty; }
            set { SetPropertyValue("ClanId", value, true); }
        }

        /// <summary>
        /// Unlinking the social account brings back the name generated for the new profile.
        /// </summary>
        public void ResetFacebookProfileInfo()
        {
            FacebookPicture = null;
            // Falls back to the current name when no "OriginalName" is stored.
            Profile.Name = GetPropertyValueOrDefault<string>("OriginalName", Profile.Name);
            // Saved with false and then true, so the restored name and the cleared id go out in
            // one save.
            SetPropertyValue("Name", Profile.Name, false);
            // The key stays with a null value, and FacebookId then reads as null.
            SetPropertyValue("FacebookId", null, true);
        }

        #endregion

        #region Level

        /// <summary>
        /// Read on every use, so level values follow whatever config the resources manager has
        /// loaded at that moment.
        /// </summary>
        private static LevelsConfig LevelsConfig
        {
            get { return UserDataManager.Instance.ResourcesManager.LevelsConfig; }
        }

        public int Experience
        {
            get { return GetPropertyValueOrDefault<int>("Experience"); }
            set
            {
                // Both setters here pass false, so Experience and any changed Level are sent by
                // the single SaveChanges, along with earlier unsaved changes.
                SetPropertyValue("Experience", value, false);
                SetLevelValue();
                SaveChanges();
            }
        }

        public override int GetCurrentLevel()
        {
            return LevelsConfig.GetLevel(Experience);
        }

        public override int ExpToNextLevel
        {
            get { return LevelsConfig.GetLevelData(Experience).ExpToNextLevel; }
        }

        public override int CurrentLevelProgress
        {
            // Example: with 150 experience and 100 needed for all levels before the current one,
            // progress is 50.
            get { return Experience - LevelsConfig.GetPreviousLevelsExperience(GetCurrentLevel()); }
        }

        /// <summary>
        /// The stored "Level" is what other players see; it is rewritten when the experience no
        /// longer matches it.
        /// </summary>
        public void UpdateLevel()
        {
            SetLevelValue();
            SaveChanges();
        }

        private void SetLevelValue()
        {
            int level = GetCurrentLevel();
            // Only a changed level is marked, so an unchanged level adds nothing to the save.
            if (GetPropertyValueOrDefault<int>("Level") != level)
            {
                SetPropertyValue("Level", level, false);
            }
        }

        /// <summary>
        /// Sets the experience to the start of the next level.
        /// </summary>
        public void LevelUp()
        {
            // Example: at level 3, experience becomes the total needed before level 4. The
            // Experience setter then stores Level 4 and saves.
            Experience = LevelsConfig.GetPreviousLevelsExperience(GetCurrentLevel() + 1);
            NotifyProfileUpdate();
        }

        public int ReceivedRewardForLevel
        {
            get { return GetPropertyValueOrDefault<int>("ReceivedRewardForLevel"); }
            set { SetPropertyValue("ReceivedRewardForLevel", value, true); }
        }

        #endregion

        #region Equipment

        public override string EquippedRacket
        {
            get { return GetPropertyValueOrDefault<string>("EquippedRacket"); }
            set { SetPropertyValue("EquippedRacket", value, true); }
        }

        private void SetEquipment(string key, string value, CustomizationCategories category)
        {
            // The category callback runs after the value is stored, so handlers read the new
            // value.
            SetPropertyValue(key, value, true);

            if (UpdatedEquipment != null)
            {
                UpdatedEquipment(category);
            }
        }

        public override string CustomizationSkin
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationSkin"); }
            set { SetEquipment("CustomizationSkin", value, CustomizationCategories.Skin); }
        }

        /// <summary>
        /// The male and female variants report the same category, so the argument alone does not
        /// say which variant changed.
        /// </summary>
        public override string CustomizationShirtMale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationShirtMale"); }
            set { SetEquipment("CustomizationShirtMale", value, CustomizationCategories.Shirts); }
        }

        public override string CustomizationShirtFemale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationShirtFemale"); }
            set { SetEquipment("CustomizationShirtFemale", value, CustomizationCategories.Shirts); }
        }

        public override string CustomizationTrousersMale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationTrousersMale"); }
            set { SetEquipment("CustomizationTrousersMale", value, CustomizationCategories.Trousers); }
        }

        public override string CustomizationTrousersFemale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationTrousersFemale"); }
            set { SetEquipment("CustomizationTrousersFemale", value, CustomizationCategories.Trousers); }
        }

        public override string CustomizationShoesMale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationShoesMale"); }
            set { SetEquipment("CustomizationShoesMale", value, CustomizationCategories.Shoes); }
        }

        public override string CustomizationShoesFemale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationShoesFemale"); }
            set { SetEquipment("CustomizationShoesFemale", value, CustomizationCategories.Shoes); }
        }

        public override string CustomizationWristbandsMale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationWristbandsMale"); }
            set { SetEquipment("CustomizationWristbandsMale", value, CustomizationCategories.Wristbands); }
        }

        public override string CustomizationWristbandsFemale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationWristbandsFemale"); }
            set { SetEquipment("CustomizationWristbandsFemale", value, CustomizationCategories.Wristbands); }
        }

        public override string CustomizationHatMale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationHatMale"); }
            set { SetEquipment("CustomizationHatMale", value, CustomizationCategories.Hats); }
        }

        public override string CustomizationHatFemale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationHatFemale"); }
            set { SetEquipment("CustomizationHatFemale", value, CustomizationCategories.Hats); }
        }

        public override string CustomizationHairMale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationHairMale"); }
            set { SetEquipment("CustomizationHairMale", value, CustomizationCategories.Hair); }
        }

        public override string CustomizationHairFemale
        {
            get { return GetPropertyValueOrDefault<string>("CustomizationHairFemale"); }
            set { SetEquipment("CustomizationHairFemale", value, CustomizationCategories.Hair); }
        }

        #endregion

        #region Stats

        public uint GamesWon
        {
            get { return GetPropertyValueOrDefault<uint>("GamesWon"); }
            set { SetPropertyValue("GamesWon", value, true); }
        }

        public uint GamesLost
        {
            get { return GetPropertyValueOrDefault<uint>("GamesLost"); }
            set { SetPropertyValue("GamesLost", value, true); }
        }

        public uint GamesPlayed
        {
            // Not stored; it is the sum of the two saved counters.
            get { return GamesWon + GamesLost; }
        }

        public uint WinsInARow
        {
            get { return GetPropertyValueOrDefault<uint>("WinsInARow"); }
            set { SetPropertyValue("WinsInARow", value, true); }
        }

        public uint TotalAces
        {
            get { return GetPropertyValueOrDefault<uint>("TotalAces"); }
            set { SetPropertyValue("TotalAces", value, true); }
        }

        public uint WinningLobes
        {
            get { return GetPropertyValueOrDefault<uint>("WinningLobes"); }
            set { SetPropertyValue("WinningLobes", value, true); }
        }

        public uint WinningShorts
        {
            get { return GetPropertyValueOrDefault<uint>("WinningShorts"); }
            set { SetPropertyValue("WinningShorts", value, true); }
        }

        public uint TotalSoftCurrencyEarned
        {
            get { return GetPropertyValueOrDefault<uint>("TotalSoftCurrencyEarned"); }
            set { SetPropertyValue("TotalSoftCurrencyEarned", value, true); }
        }

        /// <summary>
        /// The results of the latest games, oldest first, as booleans (true for a win).
        /// </summary>
        public IList LatestGamesResults
        {
            get { return GetListValue("LatestGamesResults"); }
            set { SetPropertyValue("LatestGamesResults", value, true); }
        }

        public bool LastGameWon
        {
            get { return GetPropertyValueOrDefault<bool>("LastGameWon"); }
            set { SetPropertyValue("LastGameWon", value, true); }
        }

        public int LastGameAiMode
        {
            get { return GetPropertyValueOrDefault<int>("LastGameAiMode"); }
            set { SetPropertyValue("LastGameAiMode", value, true); }
        }

        public uint GamesSinceLastRateShowing
        {
            get { return GetPropertyValueOrDefault<uint>("GamesSinceLastRateShowing"); }
            set { SetPropertyValue("GamesSinceLastRateShowing", value, true); }
        }

        public bool ShownRateFirstTime
        {
            get { return GetPropertyValueOrDefault<bool>("ShownRateFirstTime"); }
            set { SetPropertyValue("ShownRateFirstTime", value, true); }
        }

        public bool RatedApp
        {
            get { return GetPropertyValueOrDefault<bool>("RatedApp"); }
            set { SetPropertyValue("RatedApp", value, true); }
        }

        #endregion

        #region Progress flags

        public bool FinishedTutorialPartOne
        {
            get { return GetPropertyValueOrDefault<bool>("FinishedTutorialPartOne"); }
            set { SetPropertyValue("FinishedTutorialPartOne", value, true); }
        }

        public bool FinishedTutorialPartTwo
        {
            get { return GetPropertyValueOrDefault<bool>("FinishedTutorialPartTwo"); }
            set { SetPropertyValue("FinishedTutorialPartTwo", value, true); }
        }

        public bool FinishedTutorialPartFour
        {
            get { return GetPropertyValueOrDefault<bool>("FinishedTutorialPartFour"); }
            set { SetPropertyValue("FinishedTutorialPartFour", value, true); }
        }

        public bool ReturnAidEnabled
        {
            // Defaults to true, so a profile without this key has the aid on.
            get { return GetPropertyValueOrDefault<bool>("ReturnAidEnabled", true); }
            set { SetPropertyValue("ReturnAidEnabled", value, true); }
        }

        public bool VisitedCustomization
        {
            get { return GetPropertyValueOrDefault<bool>("VisitedCustomization"); }
            set { SetPropertyValue("VisitedCustomization", value, true); }
        }

        public bool GotFirstBag
        {
            get { return GetPropertyValueOrDefault<bool>("GotFirstBag"); }
            set { SetPropertyValue("GotFirstBag", value, true); }
        }

        public bool OpenedFirstBag
        {
            get { return GetPropertyValueOrDefault<bool>("OpenedFirstBag"); }
            set { SetPropertyValue("OpenedFirstBag", value, true); }
        }

        public bool PvpUnlockedMessageShown
        {
            get { return GetPropertyValueOrDefault<bool>("PvpUnlockedMessageShown"); }
            set { SetPropertyValue("PvpUnlockedMessageShown", value, true); }
        }

        public bool ReceivedFacebookLoginReward
        {
            get { return GetPropertyValueOrDefault<bool>("ReceivedFacebookLoginReward"); }
            set { SetPropertyValue("ReceivedFacebookLoginReward", value, true); }
        }

        public int LastPurchasedStarterPack
        {
            get { return GetPropertyValueOrDefault<int>("LastPurchasedStarterPack"); }
            set { SetPropertyValue("LastPurchasedStarterPack", value, true); }
        }

        public bool PurchasedAnyStarterPack()
        {
            // Checks only whether the key exists, so a stored 0 still counts as a purchase.
            return Profile.Properties != null && Profile.Properties.ContainsKey("LastPurchasedStarterPack");
        }

        public DateTime LastMinigamePlayedTime
        {
            get { return GetDateValue("LastMinigamePlayedTime"); }
            set { SetDateValue("LastMinigamePlayedTime", value); }
        }

        public DateTime HourlyRewardResetTime
        {
            get { return GetDateValue("HourlyRewardResetTime"); }
            set { SetDateValue("HourlyRewardResetTime", value); }
        }

        /// <summary>
        /// Names of the friends already invited, each rewarded once.
        /// </summary>
        public IList GetInvitedFacebookFriends()
        {
            return GetListValue("InvitedFacebookFriends");
        }

        public void AddInvitedFacebookFriend(string friendName)
        {
            IList invitedFriends = GetInvitedFacebookFriends();
            // This changes a stored list in place; writing it back below is what marks it to be
            // saved.
            invitedFriends.Add(friendName);
            SetPropertyValue("InvitedFacebookFriends", invitedFriends, true);
        }

        #endregion

        #region Saga map

        /// <summary>
        /// One entry per finished level, by level index, holding its star progression.
        /// </summary>
        public IList SagaMapLevelProgress
        {
            get { return GetListValue("SagaMapLevelProgress"); }
            set { SetPropertyValue("SagaMapLevelProgress", value, true); }
        }

        /// <summary>
        /// A new profile starts with full energy.
        /// </summary>
        public int SagaMapEnergy
        {
            // A profile without this key reads as holding the maximum.
            get { return GetPropertyValueOrDefault<int>("SagaMapEnergy", EnergyInfo.MAX_ENERGY); }
            // The setter saves first and then raises ProfileUpdated.
            set { SetPropertyValue("SagaMapEnergy", value, true); NotifyProfileUpdate(); }
        }

        /// <summary>
        /// Start of the running refill period; DateTime.MinValue when none runs.
        /// </summary>
        public DateTime SagaMapEnergyUseTime
        {
            get { return GetDateValue("SagaMapEnergyUseTime"); }
            set { SetDateValue("SagaMapEnergyUseTime", value); }
        }

        /// <summary>
        /// Start of the unlimited energy period; DateTime.MinValue when none was bought.
        /// </summary>
        public DateTime SagaMapInfiniteEnergyTime
        {
            get { return GetDateValue("SagaMapInfiniteEnergyTime"); }
            set { SetDateValue("SagaMapInfiniteEnergyTime", value); }
        }

        /// <summary>
        /// Takes one piece of energy, unless the unlimited period runs, and starts the refill
        /// period if none runs yet.
        /// </summary>
        public void UseSagaMapEnergy()
        {
            DateTime now = UserDataManager.Instance.GetCurrentTime();
            // When no unlimited period was bought, the time is DateTime.MinValue, so the
            // difference is huge and the check fails.
            if ((now - SagaMapInfiniteEnergyTime).TotalHours < EnergyInfo.INFINITE_ENERGY_HOURS)
            {
                return;
            }

            int energy = SagaMapEnergy;
            // With no energy left, nothing changes and nothing is saved.
            if (energy > 0)
            {
                // A refill period already running keeps its start time; only a use made while it
                // is MinValue starts a new one.
                if (SagaMapEnergyUseTime == DateTime.MinValue)
                {
                    // Saved with false, so the start time and the lowered energy go out in one
                    // save.
                    SetPropertyValue("SagaMapEnergyUseTime", now.Ticks, false);
                }

                // Written directly rather than through the SagaMapEnergy setter, so no
                // ProfileUpdated notification is raised here.
                SetPropertyValue("SagaMapEnergy", energy - 1, true);
            }
        }

        /// <summary>
        /// Adds energy up to the maximum and returns the new amount.
        /// </summary>
        public int RefillSagaMapEnergy(int amount)
        {
            // Example: if the maximum were 5, energy 3 plus amount 4 gives 5. A negative amount
            // lowers energy, and nothing stops it at 0.
            int energy = Mathf.Min(SagaMapEnergy + amount, EnergyInfo.MAX_ENERGY);
            // Goes through the setter, so the new amount is saved and listeners are notified.
            SagaMapEnergy = energy;
            return energy;
        }

        #endregion

        #region Achievements

        public bool PendingAchievements
        {
            get { return GetPropertyValueOrDefault<bool>("PendingAchievements"); }
            set { SetPropertyValue("PendingAchievements", value, true); }
        }

        /// <summary>
        /// Labels of the latest unlocked achievements, oldest first.
        /// </summary>
        public IList RecentAchievements
        {
            // Has no setter; SetAchievementState writes this list.
            get { return GetListValue("RecentAchievements"); }
        }

        public uint GetAchievementProgress(string label)
        {
            return GetPropertyValueOrDefault<uint>(ACHIEVEMENT_PROGRESS_KEY + label);
        }

        public int GetAchievementState(string label)
        {
            // A missing key reads as Locked.
            return GetPropertyValueOrDefault<int>(ACHIEVEMENT_STATE_KEY + label, (int)WelnoNexAchievementState.Locked);
        }

        public void SetAchievementProgress(string label, uint progress)
        {
            SetPropertyValue(ACHIEVEMENT_PROGRESS_KEY + label, progress, true);
        }

        /// <summary>
        /// A newly unlocked achievement joins the recent list and marks achievements as pending.
        /// </summary>
        public void SetAchievementState(string label, int state)
        {
            // Only a change into Unlocked is recorded. Setting Unlocked again, or setting any
            // other state, leaves the recent list and the pending flag alone.
            if (state == (int)WelnoNexAchievementState.Unlocked && GetAchievementState(label) != state)
            {
                IList recent = RecentAchievements;
                recent.Add(label);
                // Drops labels from the front, the oldest first, until at most RECENT_ACHIEVEMENTS
                // remain; with a limit of 3 and four labels, the first one goes.
                while (recent.Count > AchievementManager.RECENT_ACHIEVEMENTS)
                {
                    recent.RemoveAt(0);
                }

                // These two writes pass false, so the state write below saves all three changes
                // together.
                SetPropertyValue("RecentAchievements", recent, false);
                SetPropertyValue("PendingAchievements", true, false);
            }

            SetPropertyValue(ACHIEVEMENT_STATE_KEY + label, state, true);
        }

        #endregion
    }
}
