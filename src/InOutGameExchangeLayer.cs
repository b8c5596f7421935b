using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Values handed from the out-game screens to the match and back. They live as long as the
    /// process and are never saved.
    /// </summary>
    public static class InOutGameExchangeLayer
    {
        // PlayerPrefs key of the swing button setting, shared by the settings screen and the game.
        public const string SwingButtonSettingKey = "SwingButtonSetting";

        public static InGameMode GameMode;
        public static InGameTutorialMode TutorialMode;
        public static InGameMatchmakingMode MatchmakingMode;

        public static string MatchmakingStadiumId;
        public static string MatchmakingStadiumName;
        public static Sprite MatchmakingStadiumSprite;
        public static Color MatchmakingStadiumColor;
        public static uint MatchmakingStadiumFee;
        public static int GamesNeededToWin = 1;
        public static CourtSurfaceType SurfaceType;
        public static AssetBundle CourtAssetBundle;
        public static string TournamentId;

        // Games each side starts the match with.
        public static int InitialScoreGamesPlayer;
        public static int InitialScoreGamesAI;

        public static int SagaMapLevelIndex;
        public static RequestedPlayerMode soloModeRequestedPlayerMode;
        public static AiMode SoloMode_AI;
        public static string SoloMode_OpponentName;
        public static Sprite SoloMode_OpponentAvatar;
        public static string SoloMode_OpponentCountryLocale;
        public static string SoloModo_CustomizationHairMale;
        public static string SoloModo_CustomizationHatMale;
        public static string SoloModo_CustomizationShirtMale;
        public static string SoloModo_CustomizationShoesMale;
        public static string SoloModo_CustomizationSkin;
        public static string SoloModo_CustomizationTrousersMale;
        public static string SoloModo_CustomizationWristbandsMale;
        public static string SoloModo_CustomizationRacket;

        public static WelnoNexProfileBaseData OpponentProfile;

        // Results of the match, read by the game over screen.
        public static bool IsLocalPlayerA;
        public static AiMode UsedAiMode;
        public static bool PlayerHasWon;
        public static int AcesNumThisGame;
        public static int WinningLobesThisGame;
        public static int WinningShortsThisGame;
    }
}
