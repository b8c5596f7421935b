/*
 * Wraps each Achievement entity in a WelnoNexAchievement and keeps the list sorted by Order.
 * Progress and unlock requests are routed by achievement type to every matching entry, and lookups
 * by platform id or label return the first match in that sorted order. Achievements stays null
 * until InitializeAchievementManager runs, so that call must come before any other method. The
 * static UnlockedAchievement action is shared by all instances and is raised only through
 * NotifyUnlockedAchievement.
 */
using Selrolor.Belvinia.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class AchievementManager
    {
        /// <summary>
        /// Prefix put in front of every log message from this class so achievement logs can be
        /// filtered out of the console.
        /// </summary>
        public static readonly string ACHIEVEMENTS_LOGS = "#Achievements#";
        public const int RECENT_ACHIEVEMENTS = 5;

        public List<WelnoNexAchievement> Achievements { get; private set; }
        /// <summary>
        /// Static, so a subscriber sees unlocks from any manager instance.
        /// </summary>
        public static Action<WelnoNexAchievement> UnlockedAchievement { get; set; }
        
        /// <summary>
        /// Replaces any previous list rather than merging with it; an empty input gives an empty
        /// but non-null list.
        /// </summary>
        public void InitializeAchievementManager(List<Achievement> achievements)
        {
            Achievements = new List<WelnoNexAchievement>();
            foreach (var achievement in achievements)
            {
                Achievements.Add(new WelnoNexAchievement(achievement));
            }
            // OrderBy is a stable sort, so achievements with equal Order keep their input order.
            Achievements = Achievements.OrderBy(a => a.Order).ToList();
        }

        /// <summary>
        /// Applies to every achievement of the given type, not only the first; non-incremental ones
        /// of that type are logged and left unchanged.
        /// </summary>
        public void IncrementAchievementProgress(WelnoNexAchievementTypes type, uint amount = 1)
        {
            foreach(WelnoNexAchievement achievement in Achievements)
            {
                if(achievement.AchievementType == type)
                {
                    if(achievement.Incremental)
                    {
                        achievement.IncrementProgress(amount);
                    }
                    else
                    {
                        Debug.Log(ACHIEVEMENTS_LOGS + "Achievement " + achievement.Label + " is not incremental");
                    }
                }
            }
        }
        
        /// <summary>
        /// Mirror of IncrementAchievementProgress: only non-incremental achievements of the type
        /// are unlocked, and incremental ones are logged and skipped.
        /// </summary>
        public void UnlockAchievement(WelnoNexAchievementTypes type)
        {
            foreach (WelnoNexAchievement achievement in Achievements)
            {
                if (achievement.AchievementType == type)
                {
                    if (achievement.Incremental)
                    {
                        Debug.Log(ACHIEVEMENTS_LOGS + "Achievement " + achievement.Label + " is incremental");
                    }
                    else
                    {
                        achievement.Unlock();
                    }
                }
            }
        }
        
        /// <summary>
        /// On a miss the out value is null and the result is false.
        /// </summary>
        public bool TryGetAchievement(string id, out WelnoNexAchievement localAchievement)
        {
            localAchievement = null;
            foreach (WelnoNexAchievement achievement in Achievements)
            {
                if (achievement.GetPlatformId() == id)
                {
                    localAchievement = achievement;
                    return true;
                }
            }
            return false;
        }

        public bool TryGetAchievementByLabel(string label, out WelnoNexAchievement localAchievement)
        {
            localAchievement = null;
            foreach (WelnoNexAchievement achievement in Achievements)
            {
                if (achievement.Label == label)
                {
                    localAchievement = achievement;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both Unlocked and Claimed count as completed; e.g. 3 unlocked, 2 claimed and 1 locked
        /// gives 5.
        /// </summary>
        public int GetCompletedAchievements()
        {
            int completed = 0;
            foreach(WelnoNexAchievement achievement in Achievements)
            {
                if (achievement.State == WelnoNexAchievementState.Unlocked ||
                    achievement.State == WelnoNexAchievementState.Claimed)
                {
                    completed++;
                }
            }
            return completed;
        }

        /// <summary>
        /// Unlike GetCompletedAchievements, only Unlocked counts here, so a list where everything
        /// is Claimed returns false.
        /// </summary>
        public bool IsAnyAchievementUnlocked()
        {
            foreach (WelnoNexAchievement achievement in Achievements)
            {
                if (achievement.State == WelnoNexAchievementState.Unlocked)
                {
                    return true;
                }
            }
            return false;
        }

        public static void NotifyUnlockedAchievement(WelnoNexAchievement achievement)
        {
            // Does nothing when there are no subscribers.
            if(UnlockedAchievement != null)
            {
                UnlockedAchievement(achievement);
            }
        }
    }
}
