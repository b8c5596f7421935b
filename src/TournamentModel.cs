/*
 * Models an eight-player single-elimination bracket of seven matchups: four quarterfinals feed two
 * semifinals, which feed the final. Quarterfinals receive their players through Init, and later
 * rounds pull winners from their input matchups during UpdateState. A matchup that includes the
 * user's profile counts down and then loads the game scene; any other matchup is simulated for a
 * random duration and decided by a coin flip. The static TournamentSceneController fields carry
 * tournament data and the current matchup across the scene load, and CompleteMatch records the
 * user's result afterward.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;
using Selrolor.WelnoNex.UI;

namespace Selrolor.WelnoNex
{
    public class Tournament
    {
        public TournamentMatchup FirstQuartersMatchup = new TournamentMatchup();
        public TournamentMatchup SecondQuartersMatchup = new TournamentMatchup();
        public TournamentMatchup ThirdQuartersMatchup = new TournamentMatchup();
        public TournamentMatchup FourthQuartersMatchup = new TournamentMatchup();
        public TournamentMatchup FirstSemifinalsMatchup = new TournamentMatchup();
        public TournamentMatchup SecondSemifinalsMatchup = new TournamentMatchup();
        public TournamentMatchup FinalsMatchup = new TournamentMatchup();

        public bool IsDouble;

        /// <summary>
        /// Quarterfinals get no inputs here, so they must leave Waiting through Init before their
        /// UpdateState runs, because the Waiting branch reads LeftInput and RightInput.
        /// </summary>
        public Tournament()
        {
            FinalsMatchup.LeftInput = FirstSemifinalsMatchup;
            FinalsMatchup.RightInput = SecondSemifinalsMatchup;

            FirstSemifinalsMatchup.LeftInput = FirstQuartersMatchup;
            FirstSemifinalsMatchup.RightInput = SecondQuartersMatchup;

            SecondSemifinalsMatchup.LeftInput = ThirdQuartersMatchup;
            SecondSemifinalsMatchup.RightInput = FourthQuartersMatchup;
        }

        /// <summary>
        /// Updating quarters first, then semis, then the final lets a winner decided in this call
        /// be picked up by the next round in the same call.
        /// </summary>
        public void UpdateState(float deltaTime)
        {
            FirstQuartersMatchup.UpdateState(deltaTime);
            SecondQuartersMatchup.UpdateState(deltaTime);
            ThirdQuartersMatchup.UpdateState(deltaTime);
            FourthQuartersMatchup.UpdateState(deltaTime);
            FirstSemifinalsMatchup.UpdateState(deltaTime);
            SecondSemifinalsMatchup.UpdateState(deltaTime);
            FinalsMatchup.UpdateState(deltaTime);
        }
    }

    public class TournamentMatchup
    {
        /// <summary>
        /// Raised only from CompleteMatch, meaning the user's own matches; simulated matches finish
        /// without firing it.
        /// </summary>
        public Action<WelnoNexProfileData> FinishedMatchup;

        public MatchupState State { get; private set; }

        public TournamentMatchup LeftInput;
        public TournamentMatchup RightInput;

        public TournamentMatchupUI MatchupUI;

        private WelnoNexProfileData leftPlayer;
        private WelnoNexProfileData rightPlayer;

        private WelnoNexProfileData winner;

        /// <summary>
        /// Countdown in seconds before a match involving the user starts.
        /// </summary>
        private const float WAIT_BEFORE_MATCH = 4f;

        /// <summary>
        /// Bounds in seconds for how long a simulated match lasts.
        /// </summary>
        private const float AI_MATCH_TIME_MIN = 60f;
        private const float AI_MATCH_TIME_MAX = 80f;

        /// <summary>
        /// Holds the remaining countdown in WaitingToPlay and the start timestamp in InProgressAI.
        /// </summary>
        private float timer;

        private float ai_match_time;

        /// <summary>
        /// Lets the first completed display animate while later refreshes of the same result do
        /// not.
        /// </summary>
        private bool finished;

        public TournamentMatchup()
        {
            State = MatchupState.Waiting;
        }

        /// <summary>
        /// Starts the match at once, so the state leaves Waiting immediately.
        /// </summary>
        public void Init(WelnoNexProfileData leftPlayer, WelnoNexProfileData rightPlayer)
        {
            this.leftPlayer = leftPlayer;
            this.rightPlayer = rightPlayer;
            UpdateLeftPlayer();
            UpdateRightPlayer();
            StartMatch();
        }

        public void UpdateState(float deltaTime)
        {
            switch (State)
            {
                case MatchupState.Waiting:
                    // Shows the awaiting text while either feeder match is being played or
                    // simulated.
                    if(LeftInput.State == MatchupState.Playing || LeftInput.State == MatchupState.InProgressAI ||
                       RightInput.State == MatchupState.Playing || RightInput.State == MatchupState.InProgressAI)
                    {
                        UpdateMatchupState(ScriptLocalization.TOURNAMENT_AWAITING_PLAYERS);
                    }

                    // Each slot is filled once from its feeder's winner; the null check stops a
                    // later update from overwriting it.
                    if (leftPlayer == null && LeftInput.State == MatchupState.Completed)
                    {
                        leftPlayer = LeftInput.winner;
                    }

                    if (rightPlayer == null && RightInput.State == MatchupState.Completed)
                    {
                        rightPlayer = RightInput.winner;
                    }

                    if(leftPlayer != null && rightPlayer != null)
                    {
                        StartMatch();
                    }
                    break;
                case MatchupState.WaitingToPlay:
                    // Counts down by frame time; a 4-second wait at 60 fps takes about 240
                    // updates, and PlayMatch runs on the first update after the timer reaches zero
                    // or below.
                    if(timer > 0f)
                    {
                        timer -= deltaTime;
                        UpdateMatchupState(string.Format(ScriptLocalization.TOURNAMENT_STARTING,timer));
                    }
                    else
                    {
                        PlayMatch();
                    }
                    break;
                case MatchupState.InProgressAI:
                    // Compares elapsed time with the rolled duration; a match started at 100 s
                    // with a 70 s roll finishes on the first update at 170 s or later.
                    if(Time.time - timer >= ai_match_time)
                    {
                        // Random.value lies in [0, 1], so each side wins about half the time.
                        winner = UnityEngine.Random.value > 0.5f ? leftPlayer : rightPlayer;
                        SetMatchComplete();
                    }
                    else
                    {
                        UpdateMatchupState(ScriptLocalization.TOURNAMENT_IN_PROGRESS);
                    }
                    break;
                case MatchupState.Completed:
                    // Re-applied on every update so a UI bound after completion still shows the
                    // result, without animation after the first time.
                    UpdateMatchCompleteState();
                    break;
                default:
                    break;
            }

            // Refreshed on every update so a MatchupUI assigned later still gets populated.
            UpdateLeftPlayer();
            UpdateRightPlayer();

           
        }

        /// <summary>
        /// playerWon is from the user's side; when the user profile is not the left player, it is
        /// treated as the right player.
        /// </summary>
        public void CompleteMatch(bool playerWon)
        {
            if(UserDataManager.Instance.ProfileManager.UserProfile == leftPlayer)
            {
                if(playerWon)
                {
                    winner = leftPlayer;
                }
                else
                {
                    winner = rightPlayer;
                }
            }
            else
            {
                if (playerWon)
                {
                    winner = rightPlayer;
                }
                else
                {
                    winner = leftPlayer;
                }
            }

            SetMatchComplete();
            // Raised after the state is already Completed, so handlers see the final state.
            if(FinishedMatchup != null)
            {
                FinishedMatchup(winner);
            }
        }

        private void SetMatchComplete()
        {
            State = MatchupState.Completed;
            UpdateMatchCompleteState();
        }

        private void UpdateMatchCompleteState()
        {
            bool animate = !finished;
            UpdateMatchupState(string.Format(ScriptLocalization.TOURNAMENT_PLAYER_WINS, winner.Name));
            // A destroyed or missing Unity object converts to false, so updates without a UI are
            // skipped.
            if (MatchupUI)
            {
                MatchupUI.SetLeftPlayerState(leftPlayer == winner, animate);
                MatchupUI.SetRightPlayerState(rightPlayer == winner, animate);
            }
            finished = true;
        }

        private void UpdateMatchupState(string state)
        {
            if(MatchupUI)
            {
                MatchupUI.UpdateState(state);
            }
        }

        private void UpdateLeftPlayer()
        {
            if(leftPlayer != null && MatchupUI)
            {
                MatchupUI.InitLeftPlayer(leftPlayer);
            }
        }

        private void UpdateRightPlayer()
        {
            if (rightPlayer != null && MatchupUI)
            {
                MatchupUI.InitRightPlayer(rightPlayer);
            }
        }

        private void StartMatch()
        {

            // The user in either slot gets a countdown into a real match; otherwise the match is
            // simulated.
            if (leftPlayer == UserDataManager.Instance.ProfileManager.UserProfile || rightPlayer == UserDataManager.Instance.ProfileManager.UserProfile)
            {
                State = MatchupState.WaitingToPlay;
                timer = WAIT_BEFORE_MATCH;
                UpdateMatchupState(string.Format(ScriptLocalization.TOURNAMENT_STARTING, timer));
            }
            else
            {
                //versus AI
                State = MatchupState.InProgressAI;
                ai_match_time = UnityEngine.Random.Range(AI_MATCH_TIME_MIN, AI_MATCH_TIME_MAX);
                // Here timer stores the start time rather than a countdown.
                timer = Time.time;
            }
        }

        private void PlayMatch()
        {
            // On a failed lookup only an error is logged and the state stays WaitingToPlay with a
            // spent timer, so the lookup is retried on every update.
            if (UserDataManager.Instance.ResourcesManager.StadiumsConfig.TryGetStadiumById(TournamentSceneController.tournamentData.StadiumId, out StadiumData stadiumData))
            {
                Sprite sprite = Resources.Load<Sprite>("StadiumImages/" + stadiumData.Image);
                // Magenta is used when the stadium has no color string.
                Color color = Color.magenta;
                if (stadiumData.Color != null)
                {
                    ColorUtility.TryParseHtmlString(stadiumData.Color, out color);
                }

                CourtSurfaceType courtSurfaceType = CourtSurfaceType.None;
                // An unknown surface string logs an error and falls back to Clay.
                switch (stadiumData.SurfaceType)
                {
                    case "Clay":
                        courtSurfaceType = CourtSurfaceType.Clay;
                        break;
                    case "Grass":
                        courtSurfaceType = CourtSurfaceType.Grass;
                        break;
                    case "Hard":
                        courtSurfaceType = CourtSurfaceType.Hard;
                        break;
                    default:
                        Debug.LogError("Unknown surface type: " + stadiumData.SurfaceType);
                        courtSurfaceType = CourtSurfaceType.Clay;
                        break;
                }
                
                // These static settings carry the match configuration into the game scene.
                InOutGameExchangeLayer.GameMode = InGameMode.Tournament;
                // The opponent is whichever slot the user does not occupy.
                InOutGameExchangeLayer.OpponentProfile = leftPlayer == UserDataManager.Instance.ProfileManager.UserProfile ? rightPlayer : leftPlayer;
                InOutGameExchangeLayer.MatchmakingMode = InGameMatchmakingMode.Offline_VersusAI;
                InOutGameExchangeLayer.MatchmakingStadiumColor = color;
                InOutGameExchangeLayer.MatchmakingStadiumSprite = sprite;
                InOutGameExchangeLayer.MatchmakingStadiumName = ScriptLocalization.Get(stadiumData.Id);
                InOutGameExchangeLayer.MatchmakingStadiumId = stadiumData.Id;
                InOutGameExchangeLayer.GamesNeededToWin = TournamentSceneController.tournamentData.NumberOfGames;
                InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
                InOutGameExchangeLayer.TournamentId = TournamentSceneController.tournamentData.Id;
                InOutGameExchangeLayer.SurfaceType = courtSurfaceType;

                // Stored statically so this matchup is still reachable after the scene changes.
                TournamentSceneController.currentMatchup = this;
                // Set before loading so neighbouring matchups show the awaiting text.
                State = MatchupState.Playing;
                SceneManager.LoadScene((int)RGScenes.InGameGameScene);
            }
            else
            {
                Debug.LogErrorFormat("No stadium with id {0} for the tournament {1}", TournamentSceneController.tournamentData.StadiumId, TournamentSceneController.tournamentData.Id);
            }
        }
    }
}
