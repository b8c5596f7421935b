/*
 * Exposes a fixed list of build scenes as static Scene values, each built from a scene name and a
 * number, so code can select scenes through properties instead of strings. Each property returns
 * the entry at a fixed position of the private read-only list, and that entry was built with the
 * same number as its position, so the list order and the property indices must change together.
 * Five further scenes are kept outside the list as obsolete fields numbered -1, so All never
 * yields them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using TypeSafe;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// This is a type safe wrapper for Scenes.
    /// </summary>
    public sealed class RGScenes
    {
        private const string _tsInternal = "1.2.2-Unity5";

        /// <summary>
        /// This is the only constructor and it is private, so the class cannot be instantiated from
        /// outside and is used only through its static members.
        /// </summary>
        private RGScenes()
        {
            // Nothing to see here.
        }

        public static Scene OutGameInitialScene
        {
            // Position 0 of __all holds the entry built with number 0; every property below
            // follows the same rule, for example OutGameStadiumSelectionScene reads position 5,
            // whose entry was built with 5.
            get { return __all[0]; }
        }

        public static Scene OutGameMainMenuScene
        {
            get { return __all[1]; }
        }

        public static Scene OutGameMainShopScene
        {
            get { return __all[2]; }
        }

        public static Scene OutGameRewardCenterScene
        {
            get { return __all[3]; }
        }

        public static Scene OutGameSettingsScene
        {
            get { return __all[4]; }
        }

        public static Scene OutGameStadiumSelectionScene
        {
            get { return __all[5]; }
        }

        public static Scene OutGameStatsScene
        {
            get { return __all[6]; }
        }

        public static Scene OutGameLeaderboardScene
        {
            get { return __all[7]; }
        }

        public static Scene OutGameCustomizationScene
        {
            get { return __all[8]; }
        }

        public static Scene OutGameGameOver
        {
            get { return __all[9]; }
        }

        public static Scene OutGameGachaBagScene
        {
            get { return __all[10]; }
        }

        public static Scene OutGamePracticeScene
        {
            get { return __all[11]; }
        }

        public static Scene OutGameTournamentSelectionScene
        {
            get { return __all[12]; }
        }

        public static Scene OutGameTournamentScene
        {
            get { return __all[13]; }
        }

        public static Scene OutGameSagaMapScene
        {
            get { return __all[14]; }
        }

        public static Scene InGameGameScene
        {
            // Position 15 sits between the OutGame entries (0 to 14) and the Clan entries (16 to
            // 25); inserting a scene before it would shift every later property onto the wrong
            // entry unless their indices were updated too.
            get { return __all[15]; }
        }

        public static Scene ClanAdvancedSearch
        {
            get { return __all[16]; }
        }

        public static Scene ClanChat
        {
            get { return __all[17]; }
        }

        public static Scene ClanCreate
        {
            get { return __all[18]; }
        }

        public static Scene ClanDetail
        {
            get { return __all[19]; }
        }

        public static Scene ClanList
        {
            get { return __all[20]; }
        }

        public static Scene ClanLocationSelection
        {
            get { return __all[21]; }
        }

        public static Scene ClanLogoSelection
        {
            get { return __all[22]; }
        }

        public static Scene ClanMemberProfile
        {
            get { return __all[23]; }
        }

        public static Scene ClanProgress
        {
            get { return __all[24]; }
        }

        public static Scene ClanVsClanLeaderboard
        {
            get { return __all[25]; }
        }

        public static Scene RacketMinigameScene
        {
            get { return __all[26]; }
        }

        public static Scene InGameCourt01
        {
            // InGameCourt01 and InGameCourt02 are the last two list entries (27 and 28), while the
            // other courts are separate obsolete fields outside the list.
            get { return __all[27]; }
        }

        public static Scene InGameCourt02
        {
            get { return __all[28]; }
        }

        /// <summary>
        /// Marked Obsolete so any use raises a compiler warning carrying this message; the scene is
        /// built with number -1 and is absent from __all, so All and the indexed properties never
        /// return it.
        /// </summary>
        [Obsolete("This scene is not enabled for production builds. This usage will fail at runtime.")]
        public static readonly Scene InGameCourt03 = new Scene("InGameCourt03", -1);

        [Obsolete("This scene is not enabled for production builds. This usage will fail at runtime.")]
        public static readonly Scene InGameCourt04 = new Scene("InGameCourt04", -1);

        [Obsolete("This scene is not enabled for production builds. This usage will fail at runtime.")]
        public static readonly Scene InGameCourt05 = new Scene("InGameCourt05", -1);

        [Obsolete("This scene is not enabled for production builds. This usage will fail at runtime.")]
        public static readonly Scene InGameCourt_London = new Scene("InGameCourt_London", -1);

        [Obsolete("This scene is not enabled for production builds. This usage will fail at runtime.")]
        public static readonly Scene InGameCourt_US = new Scene("InGameCourt_US", -1);

        /// <summary>
        /// Holds 29 entries at positions 0 through 28; wrapping the array in ReadOnlyCollection
        /// makes writes through the IList interface throw NotSupportedException, so the property
        /// mappings cannot be altered at runtime. The property getters read this field only when
        /// called, after static initialization has finished.
        /// </summary>
        private static IList<Scene> __all = new ReadOnlyCollection<Scene>(new []
        {
            new Scene("OutGameInitialScene", 0),
            new Scene("OutGameMainMenuScene", 1),
            new Scene("OutGameMainShopScene", 2),
            new Scene("OutGameRewardCenterScene", 3),
            new Scene("OutGameSettingsScene", 4),
            new Scene("OutGameStadiumSelectionScene", 5),
            new Scene("OutGameStatsScene", 6),
            new Scene("OutGameLeaderboardScene", 7),
            new Scene("OutGameCustomizationScene", 8),
            new Scene("OutGameGameOver", 9),
            new Scene("OutGameGachaBagScene", 10),
            new Scene("OutGamePracticeScene", 11),
            new Scene("OutGameTournamentSelectionScene", 12),
            new Scene("OutGameTournamentScene", 13),
            new Scene("OutGameSagaMapScene", 14),
            new Scene("InGameGameScene", 15),
            new Scene("ClanAdvancedSearch", 16),
            new Scene("ClanChat", 17),
            new Scene("ClanCreate", 18),
            new Scene("ClanDetail", 19),
            new Scene("ClanList", 20),
            new Scene("ClanLocationSelection", 21),
            new Scene("ClanLogoSelection", 22),
            new Scene("ClanMemberProfile", 23),
            new Scene("ClanProgress", 24),
            new Scene("ClanVsClanLeaderboard", 25),
            new Scene("RacketMinigameScene", 26),
            new Scene("InGameCourt01", 27),
            new Scene("InGameCourt02", 28),
        });

        /// <summary>
        /// Returns all scenes.
        /// </summary>
        public static IList<Scene> All
        {
            // Returns the shared read-only list itself rather than a copy, so every caller sees
            // the same 29 entries in position order.
            get { return __all; }
        }
    }
} // End of auto-generated TypeSafe code.
