/*
 * Wraps a platform achievement with local progress and state. The constructor copies its content
 * and properties, then loads progress and state from the user profile by label. Progress changes
 * and unlocking update the state, report a percentage through Unity's Social API under the current
 * platform's id, and save back to the profile. AchievementManager is notified once, when an
 * achievement first leaves Locked.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class WelnoNexAchievement
    {
        public WelnoNexAchievement(Achievement achievement)
        {
            Label = achievement.Label;
            Name = achievement.Content.Name;
            Description = achievement.Content.Description;

            // Only achievements with a requirement are marked incremental; the rest keep
            // Requirement null and Incremental false.
            if (achievement.Content.Requirement.HasValue)
            {
                Requirement = achievement.Content.Requirement;
                Incremental = true;
            }

            Reward = achievement.Content.Reward;
            AchievementType = (WelnoNexAchievementTypes)System.Convert.ToInt32(achievement.Properties["Type"]);
            GoogleId = achievement.Properties["GoogleId"] as string;
            iOSId = achievement.Properties["iOSId"] as string;
            Order = System.Convert.ToInt32(achievement.Properties["Order"]);

            // Runs last because it looks up saved data by Label, which is set above.
            LoadAchievementData();
        }

        public string Label { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public uint? Requirement { get; private set; }
        public WelnoNexAchievementTypes AchievementType { get; private set; }
        public List<AddedValue> Reward { get; private set; }
        public string GoogleId { get; private set; }
        public string iOSId { get; private set; }
        public uint Progress { get; private set; }
        public WelnoNexAchievementState State { get; private set; }
        public bool Incremental { get; private set; }
        public int Order { get; private set; }
        private static readonly string AchievementIconsPath = "AchievementIcons/";

        public Sprite GetAchievementIcon()
        {
            return Resources.Load<Sprite>(AchievementIconsPath + Label);
        }

        public void IncrementProgress(uint amount)
        {
            // SetProgress caps progress at the requirement, so increments past it leave Progress
            // equal to the requirement.
            SetProgress(Progress + amount);
        }

        public void Unlock()
        {
            // The guard means a second call, or a call after claiming, neither reports nor saves
            // again.
            if (State == WelnoNexAchievementState.Locked)
            {
                SetUnlockedState();
                ReportProgress(100.0d);
                SaveAchievementData();
            }
        }

        public void Claim()
        {
            State = WelnoNexAchievementState.Claimed;
            SaveAchievementData();
        }

        public void ReportProgress(double progress)
        {
            UnityEngine.Social.ReportProgress(GetPlatformId(), progress, OnProgressReported);
        }

        public string GetPlatformId()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return GoogleId;
                case RuntimePlatform.IPhonePlayer:
                    return iOSId;
                default:
                    // Other platforms, such as the editor, get an empty id.
                    return string.Empty;
            }
        }
        private void OnProgressReported(bool success)
        {
            Debug.Log("#Social#Achievement reported: " + success);
        }

        private void SetProgress(uint progress)
        {
            // Reaching or passing the requirement clamps Progress and unlocks; with a requirement
            // of 10, progress of 12 is stored as 10.
            if (progress >= Requirement.Value)
            {
                Progress = Requirement.Value;
                SetUnlockedState();
            }
            else
            {
                Progress = progress;
            }

            // Reports and saves on every call, whether or not the value changed.
            ReportProgress(CalculateSocialProgress());
            SaveAchievementData();
        }

        private void SetUnlockedState()
        {
            // The Locked check makes unlocking happen once, so the notification fires only on the
            // first transition.
            if (State == WelnoNexAchievementState.Locked)
            {
                State = WelnoNexAchievementState.Unlocked;

                Debug.Log(AchievementManager.ACHIEVEMENTS_LOGS + "Unlocked achievement " + Label);

                AchievementManager.NotifyUnlockedAchievement(this);
            }
        }

        public double CalculateSocialProgress()
        {
            // Percentage of the requirement, clamped to 0–100: progress of 3 out of 10 gives 30.
            return Mathf.Clamp((Progress * 100.0f) / Requirement.Value, 0.0f, 100.0f);
        }

        private void LoadAchievementData()
        {
            Progress = UserDataManager.Instance.ProfileManager.UserProfile.GetAchievementProgress(Label);
            State = (WelnoNexAchievementState)UserDataManager.Instance.ProfileManager.UserProfile.GetAchievementState(Label);
        }

        private void SaveAchievementData()
        {
            UserDataManager.Instance.ProfileManager.UserProfile.SetAchievementProgress(Label, Progress);
            UserDataManager.Instance.ProfileManager.UserProfile.SetAchievementState(Label, (int)State);
        }
    }
}
