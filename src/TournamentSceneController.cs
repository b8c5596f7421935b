using System.Collections.Generic;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// The bracket screen. The bracket outlives the scene while the player's match is played; coming
    /// back from it, the match's result completes the player's matchup.
    /// </summary>
    public class TournamentSceneController : MonoBehaviour
    {
        // Chosen by the tournament selection screen before this scene is loaded.
        public static TournamentData tournamentData;
        // The player's matchup whose match is being played in the game scene.
        public static TournamentMatchup currentMatchup;

        private static Tournament tournament;

        [SerializeField] private TournamentMatchupUI firstQuartersUI;
        [SerializeField] private TournamentMatchupUI secondQuartersUI;
        [SerializeField] private TournamentMatchupUI thirdQuartersUI;
        [SerializeField] private TournamentMatchupUI fourthQuartersUI;
        [SerializeField] private TournamentMatchupUI firstSemifinalsUI;
        [SerializeField] private TournamentMatchupUI secondSemifinalsUI;
        [SerializeField] private TournamentMatchupUI finalsUI;

        [SerializeField] private TournamentSkin welnoNexSkin;
        [SerializeField] private TournamentSkin wimbledonSkin;

        void Start()
        {
            BackButtonManager.Instance.SetBaseBackAction(WelnoNexSceneManager.LoadPreviousScene);

            if (currentMatchup == null)
            {
                CreateTournament();
            }
            else
            {
                Bind();
                TournamentMatchup playedMatchup = currentMatchup;
                currentMatchup = null;
                playedMatchup.CompleteMatch(InOutGameExchangeLayer.PlayerHasWon);
            }
        }

        void Update()
        {
            tournament.UpdateState(Time.deltaTime);
        }

        /// <summary>
        /// The player opens the first quarterfinal against computer players.
        /// </summary>
        private void CreateTournament()
        {
            WelnoNexProfileData user = UserDataManager.Instance.ProfileManager.UserProfile;
            tournament = new Tournament();
            tournament.FinalsMatchup.FinishedMatchup = OnFinishedFinal;
            Bind();

            tournament.FirstQuartersMatchup.Init(user, CreateComputerPlayer(user));
            tournament.SecondQuartersMatchup.Init(CreateComputerPlayer(user), CreateComputerPlayer(user));
            tournament.ThirdQuartersMatchup.Init(CreateComputerPlayer(user), CreateComputerPlayer(user));
            tournament.FourthQuartersMatchup.Init(CreateComputerPlayer(user), CreateComputerPlayer(user));
        }

        private static WelnoNexProfileData CreateComputerPlayer(WelnoNexProfileData user)
        {
            Profile profile = new Profile
            {
                Name = "User_" + ProfileNameGenerator.Encode(Random.Range(100000, int.MaxValue)),
                Properties = new Dictionary<string, object>()
            };
            // Same skin rule as the opponent fetcher: the player's own gender.
            return new WelnoNexProfileData(profile) { CustomizationSkin = user.isMale ? "Male" : "Female" };
        }

        /// <summary>
        /// Points the bracket's matchups at this scene's cards, in the tournament's skin.
        /// </summary>
        private void Bind()
        {
            TournamentSkin skin = tournamentData.Skin == TournamentConfig.WIMBLEDON_SKIN ? wimbledonSkin : welnoNexSkin;
            Bind(tournament.FirstQuartersMatchup, firstQuartersUI, skin);
            Bind(tournament.SecondQuartersMatchup, secondQuartersUI, skin);
            Bind(tournament.ThirdQuartersMatchup, thirdQuartersUI, skin);
            Bind(tournament.FourthQuartersMatchup, fourthQuartersUI, skin);
            Bind(tournament.FirstSemifinalsMatchup, firstSemifinalsUI, skin);
            Bind(tournament.SecondSemifinalsMatchup, secondSemifinalsUI, skin);
            Bind(tournament.FinalsMatchup, finalsUI, skin);
        }

        private static void Bind(TournamentMatchup matchup, TournamentMatchupUI matchupUI, TournamentSkin skin)
        {
            matchup.MatchupUI = matchupUI;
            matchupUI.SetSkin(skin);
        }

        /// <summary>
        /// Raised when the player's final is played: winning it pays the tournament's reward.
        /// </summary>
        private static void OnFinishedFinal(WelnoNexProfileData winner)
        {
            if (winner == UserDataManager.Instance.ProfileManager.UserProfile)
            {
                KeyValuePair<string, uint> reward = new KeyValuePair<string, uint>(tournamentData.RewardType, tournamentData.Reward);
                PopupManager.Instance.ShowCollectRewardPopup(reward, ScriptLocalization.TOURNAMENT_REWARD, CollectRewardType.LocalAndBelvinia, PopupManager.PopupPriority.High, null);
            }
        }
    }
}
