/*
 * Wraps the backend's leaderboard and league requests as Unity coroutines, and keeps the league
 * list from configuration for reward lookups. The caller creates a nested flow object and yields
 * its IEnumerator method from a coroutine. When that finishes, the caller reads Error, which is
 * null on success, and the flow's result property. A failed request is logged on the shared
 * Belvinia channel before Error is set, so callers need not log it again. Two flows build on
 * others: SubmitScoreFlow can read the current score before adding to it, and
 * SubmitScoreByNameFlow turns a leaderboard name into its id before submitting.
 */
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class LeaderboardManager : MonoBehaviour
    {
        public static readonly string GLOBAL_LEADERBOARD_NAME = "Global";
        public static readonly string NATIONAL_LEADERBOARD_PREFIX = "Location_";

        /// <summary>
        /// League definitions from the configuration. This is null until
        /// InitializeLeaderboardManager runs, and it refers to the configuration's own list object.
        /// </summary>
        public IList<League> Leagues
        {
            get; private set;
        }

        public LeaderboardManager()
        {
        }

        /// <summary>
        /// Must run before TryGetLeagueReward, which reads Leagues without a null check.
        /// </summary>
        public void InitializeLeaderboardManager(LeaguesConfiguration leaguesConfiguration)
        {
            Leagues = leaguesConfiguration.Content.Leagues;
        }

        /// <summary>
        /// Scans the leagues in order and takes the first whose name equals leagueName exactly
        /// (ordinal, case-sensitive). It returns false with rewards null when nothing matches,
        /// including when the list is empty. Otherwise it returns true with that league's Rewards
        /// as stored.
        /// </summary>
        public bool TryGetLeagueReward(string leagueName, out IList<RewardConfiguration> rewards)
        {
            rewards = null;
            for (int i = 0; i < Leagues.Count; i++)
            {
                if (Leagues[i].Name == leagueName)
                {
                    rewards = Leagues[i].Rewards;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches one scheduled leaderboard by id. On success Leaderboard is set and Error stays
        /// null; on failure only Error is set. Nothing is cleared at the start, so use a fresh
        /// instance for each call to keep the results unambiguous.
        /// </summary>
        public class GetScheduledLeaderboardFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public ScheduledLeaderboard Leaderboard
            {
                get; private set;
            }

            public IEnumerator GetScheduledLeaderboard(string id)
            {
                var getRequest = Registry.ScheduledLeaderboardRequestFactory.PrepareGetLeaderboardRequest(id);
                // Yielding the send suspends the coroutine until the request completes, so
                // IsSuccessful and Result are read only after that.
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Leaderboard = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Same as GetScheduledLeaderboardFlow, but looks the leaderboard up by name.
        /// SubmitScoreByNameFlow uses it to get the id.
        /// </summary>
        public class GetScheduledLeaderboardByNameFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public ScheduledLeaderboard Leaderboard
            {
                get; private set;
            }

            public IEnumerator GetScheduledLeaderboardByName(string name)
            {
                var getRequest = Registry.ScheduledLeaderboardRequestFactory.PrepareGetLeaderboardByNameRequest(name);
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Leaderboard = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Fetches one profile's score on one leaderboard. A missing score is not an error: if the
        /// request fails with exactly UndefinedObjectException, Error stays null and ScoreExists
        /// stays false. Callers must check ScoreExists before reading Score.
        /// </summary>
        public class GetScoreFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public Score Score
            {
                get; private set;
            }

            public bool ScoreExists
            {
                get; private set;
            }

            public IEnumerator GetScore(string leaderboardId, string profileId)
            {
                var getRequest = Registry.ScoreRequestFactory.PrepareGetScoreRequest(
                        leaderboardId,
                        profileId
                );
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Score = getRequest.Result;
                    ScoreExists = true;
                }
                else if (getRequest.Error.GetType() != typeof(Selrolor.Belvinia.UndefinedObjectException))
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Fetches a page of scores for a leaderboard, with the listed profile fields attached to
        /// each entry.
        /// </summary>
        public class GetScoresFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public IList<Score> Scores
            {
                get; private set;
            }

            /// <summary>
            /// count and first go straight into Limit and Offset, so the defaults send 0 for both.
            /// </summary>
            public IEnumerator GetScores(string leaderboardId, bool friends, uint count = 0, uint first = 0)
            {
                // Profile fields the backend is asked to include with each score. The list is
                // built on each call and passed as WithProfileData.
                var mPermittedProfileFields = new List<string>
                {
                    ProfileFields.Name.Value,
                    ProfileFields.Id.Value,
                    "Level",
                    "CountryLocale",
                    "FacebookId",
                    "Experience"
                };

                var parameters = new ScoreFilteringParameters
                {
                    LeaderboardId = leaderboardId,
                    Limit = count,
                    Offset = first,
                    WithProfileData = mPermittedProfileFields
                };

                // When friends is set, RelationId limits the results to the signed-in player's
                // friend list. This reads the profile held by UserDataManager, so that profile
                // must be available whenever friends is true.
                if (friends)
                {
                    parameters.RelationId = UserDataManager.Instance.ProfileManager.UserProfile.FriendListId;
                }

                var getRequest = Registry.ScoreRequestFactory.PrepareGetScoresRequest(parameters);

                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Scores = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Writes a score to a leaderboard. It either sends the score as given or, when additive,
        /// first adds the profile's current score to it.
        /// </summary>
        public class SubmitScoreFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public IEnumerator SubmitScore(string leaderboardId, string profileId, int score, bool additive)
            {
                // Additive mode reads the stored value and then submits the sum. For example, a
                // stored 120 plus a score of 30 submits 150; if no score exists yet, 30 is
                // submitted as is. These are two separate requests, so the sum uses the value as
                // it was when read.
                if (additive)
                {
                    var scoreFlow = new GetScoreFlow();
                    yield return scoreFlow.GetScore(leaderboardId, profileId);

                    if (scoreFlow.Error == null)
                    {
                        if (scoreFlow.ScoreExists)
                        {
                            // A null Value counts as 0, and the stored value is cast to int before
                            // it is added.
                            score += (int)scoreFlow.Score.Value.GetValueOrDefault();
                        }
                    }
                    else
                    {
                        // The lookup failed for a reason other than "no score", so the flow stops
                        // without submitting. GetScoreFlow already logged the error, so it is only
                        // copied here.
                        Error = scoreFlow.Error;
                        yield break;
                    }
                }

                var getRequest = Registry.ScoreRequestFactory.PrepareSubmitScoreRequest(
                        leaderboardId,
                        profileId,
                        score
                );
                yield return getRequest.Send();

                if (!getRequest.IsSuccessful)
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Turns a leaderboard name into its id with GetScheduledLeaderboardByNameFlow, then runs
        /// SubmitScoreFlow with that id. If the lookup fails, nothing is submitted. An error from
        /// either stage is copied to Error; the inner flow has already logged it.
        /// </summary>
        public class SubmitScoreByNameFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public IEnumerator SubmitScoreByName(string leaderboardName, string profileId, int score, bool additive)
            {
                var leaderboardFlow = new GetScheduledLeaderboardByNameFlow();
                yield return leaderboardFlow.GetScheduledLeaderboardByName(leaderboardName);

                if (leaderboardFlow.Error == null)
                {
                    var submitFlow = new SubmitScoreFlow();
                    yield return submitFlow.SubmitScore(leaderboardFlow.Leaderboard.Id, profileId, score, additive);

                    if (submitFlow.Error != null)
                    {
                        Error = submitFlow.Error;
                    }
                }
                else
                {
                    Error = leaderboardFlow.Error;
                }
            }
        }

        /// <summary>
        /// Fetches the league leaderboard; the request takes no arguments.
        /// </summary>
        public class GetLeagueLeaderboardFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public LeagueLeaderboard LeagueLeaderboard
            {
                get; private set;
            }

            public IEnumerator GetLeagueLeaderboard()
            {
                var getRequest = Registry.LeaguesRequestFactory.PrepareGetLeagueLeaderboardRequest();
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    LeagueLeaderboard = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Fetches the league info for one profile into League.
        /// </summary>
        public class GetCurrentLeagueFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public PlayerLeagueInfo League
            {
                get; private set;
            }

            public IEnumerator GetCurrentLeague(string profileId)
            {
                var getRequest = Registry.LeaguesRequestFactory.PrepareGetCurrentLeagueRequest(profileId);
                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    League = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Fetches league scores for a profile, asking for the same profile fields as
        /// GetScoresFlow.
        /// </summary>
        public class GetLeagueScoresFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public IList<Score> Scores
            {
                get; private set;
            }

            public IEnumerator GetLeagueScores(string profileId)
            {
                var mPermittedProfileFields = new List<string>
                {
                    ProfileFields.Name.Value,
                    ProfileFields.Id.Value,
                    "Level",
                    "CountryLocale",
                    "FacebookId",
                    "Experience"
                };

                var getRequest = Registry.LeaguesRequestFactory.PrepareGetScoresRequest(profileId, mPermittedProfileFields);

                yield return getRequest.Send();

                if (getRequest.IsSuccessful)
                {
                    Scores = getRequest.Result;
                }
                else
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }

        /// <summary>
        /// Sends a score change for the profile's league; success leaves Error null.
        /// </summary>
        public class SubmitLeagueScoreFlow
        {
            public Exception Error
            {
                get; private set;
            }

            public PlayerLeagueInfo League
            {
                get; private set;
            }

            public IEnumerator SubmitLeagueScore(string profileId, int score)
            {
                var getRequest = Registry.LeaguesRequestFactory.PrepareSubmitScoreChangeRequest(
                        profileId,
                        score
                );
                yield return getRequest.Send();

                if (!getRequest.IsSuccessful)
                {
                    Registry.Log.Log(BelviniaManager.LOG_CHANNEL, Selrolor.Belvinia.Logging.LogSeverity.Error, getRequest.Error.Message);

                    Error = getRequest.Error;
                }
            }
        }
    }
}
