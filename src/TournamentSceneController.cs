using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// The bracket screen. The running tournament is kept in statics while the player's match is played
    /// in the game scene; the game over screen comes back here and the result is reported to the matchup.
    /// </summary>
    public class TournamentSceneController : MonoBehaviour
    {
        // Chosen by the tournament selection screen before this scene is loaded.
        public static TournamentData tournamentData;
        // The player's matchup whose match is being played in the game scene.
        public static TournamentMatchup currentMatchup;

        private static Tournament tournament;

        private const int PLAYERS_NUM = 8;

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
            BackButtonManager.Instance.SetBaseBackAction(Leave);

            if (tournamentData == null)
            {
                Debug.LogError("TournamentSceneController: no tournament was chosen");
                return;
            }

            if (tournament == null)
            {
                StartCoroutine(CreateTournament());
            }
            else
            {
                BindMatchups();

                if (currentMatchup != null)
                {
                    TournamentMatchup playedMatchup = currentMatchup;
                    currentMatchup = null;
                    playedMatchup.CompleteMatch(InOutGameExchangeLayer.PlayerHasWon);
                }
            }
        }

        void Update()
        {
            // Not while a match is being played: its matchup waits for the result from the game scene.
            if (tournament != null && currentMatchup == null)
            {
                tournament.UpdateState(Time.deltaTime);
            }
        }

        /// <summary>
        /// The player and seven other profiles from the server; missing seats are filled with local
        /// computer players.
        /// </summary>
        private IEnumerator CreateTournament()
        {
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);

            WelnoNexProfileData user = UserDataManager.Instance.ProfileManager.UserProfile;
            List<WelnoNexProfileData> opponents = new List<WelnoNexProfileData>();

            ProfileCriteria criteria = new ProfileCriteria();
            criteria.SetFieldFilter(ProfileFields.Id, user.Id, FilterOperators.NotEquals);
            criteria.Limit = PLAYERS_NUM - 1;
            GetProfilesFlow getProfilesFlow = new GetProfilesFlow();
            yield return getProfilesFlow.GetProfiles(criteria);

            if (getProfilesFlow.GetProfilesError == null)
            {
                foreach (Profile profile in getProfilesFlow.Profiles)
                {
                    opponents.Add(new WelnoNexProfileData(profile));
                }
            }
            else
            {
                Debug.LogError(getProfilesFlow.GetProfilesError.Message);
            }

            while (opponents.Count < PLAYERS_NUM - 1)
            {
                opponents.Add(CreateComputerPlayer(user));
            }

            // Random seats for the opponents; the player always opens the first quarterfinal.
            for (int i = opponents.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                WelnoNexProfileData swap = opponents[i];
                opponents[i] = opponents[j];
                opponents[j] = swap;
            }

            PopupManager.Instance.HideLoadingPopup();

            Tournament newTournament = new Tournament();
            newTournament.IsDouble = tournamentData.Double;
            tournament = newTournament;
            BindMatchups();

            newTournament.FirstQuartersMatchup.Init(user, opponents[0]);
            newTournament.SecondQuartersMatchup.Init(opponents[1], opponents[2]);
            newTournament.ThirdQuartersMatchup.Init(opponents[3], opponents[4]);
            newTournament.FourthQuartersMatchup.Init(opponents[5], opponents[6]);
        }

        private static WelnoNexProfileData CreateComputerPlayer(WelnoNexProfileData user)
        {
            Profile profile = new Profile
            {
                Id = string.Empty,
                Name = "User_" + ProfileNameGenerator.Encode(Random.Range(100000, int.MaxValue)),
                Properties = new Dictionary<string, object>()
            };
            WelnoNexProfileData player = new WelnoNexProfileData(profile);
            // Same skin rule as the opponent fetcher: the player's own gender.
            player.CustomizationSkin = user.isMale ? "Male" : "Female";
            return player;
        }

        /// <summary>
        /// Points the static tournament's matchups at this scene's cards and handlers.
        /// </summary>
        private void BindMatchups()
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

        private void Bind(TournamentMatchup matchup, TournamentMatchupUI matchupUI, TournamentSkin skin)
        {
            matchup.MatchupUI = matchupUI;
            matchup.FinishedMatchup = OnFinishedMatchup;

            if (matchupUI && skin != null)
            {
                matchupUI.SetSkin(skin);
            }
        }

        /// <summary>
        /// Raised for the player's matchups only. A loss ends the tournament; winning the final pays the
        /// reward.
        /// </summary>
        private void OnFinishedMatchup(WelnoNexProfileData winner)
        {
            if (winner != UserDataManager.Instance.ProfileManager.UserProfile)
            {
                tournament = null;
            }
            else if (tournament.FinalsMatchup.State == MatchupState.Completed)
            {
                tournament = null;
                KeyValuePair<string, uint> reward = new KeyValuePair<string, uint>(tournamentData.RewardType, tournamentData.Reward);
                PopupManager.Instance.ShowCollectRewardPopup(reward, ScriptLocalization.TOURNAMENT_REWARD, CollectRewardType.LocalAndBelvinia, PopupManager.PopupPriority.High, null);
            }
        }

        private void Leave()
        {
            // Leaving gives up the tournament.
            tournament = null;
            currentMatchup = null;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainMenuScene);
        }
    }
}
