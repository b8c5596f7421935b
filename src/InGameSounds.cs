/*
 * Plays match audio through MasterAudio in response to game events: crowd ambience and the in-game
 * playlist at start, bounce and hit sounds, referee score calls, and random crowd reactions.
 * Handlers subscribe in OnEnable and unsubscribe in OnDisable, so events raised while the
 * component is disabled play nothing. A score change waits one second, then ProcessScoreChanged
 * picks a referee call from the game and point counts, with ScoreToString turning point indices
 * into the labels that form clip names. Match-ball announcements are chained to the end of the
 * preceding call through the playing variation's SoundFinished event.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class InGameSounds : MonoBehaviour
    {
        /// <summary>
        /// Random.value never exceeds 1, so a game or match result always draws a crowd reaction.
        /// </summary>
        private const float CROWD_GAME_REACTION_PROBABILITY = 1f;
        /// <summary>
        /// A plain point draws a crowd reaction on roughly 40% of calls.
        /// </summary>
        private const float CROWD_POINT_REACTION_PROBABILITY = 0.4f;

        private void Start()
        {
    		MasterAudio.PlaySound ("CrowdBackgroundNoise");
    		MasterAudio.TriggerPlaylistClip ("InGame");
        }

        private void OnEnable()
        {
            GameEventsHub.BallGroundHit += OnBallGroundHit;
            GameEventsHub.LocalCharacterHit += OnLocalCharacterHit;
            GameEventsHub.OnScoreChanged += OnScoreChanged;
            GameEventsHub.DeltaScore += OnDeltaScore;
    		GameEventsHub.OffCourtGroundHit += OnOffCourtGroundHit;
        }

        private void OnDisable()
        {
            GameEventsHub.BallGroundHit -= OnBallGroundHit;
            GameEventsHub.LocalCharacterHit -= OnLocalCharacterHit;
            GameEventsHub.OnScoreChanged -= OnScoreChanged;
            GameEventsHub.DeltaScore -= OnDeltaScore;
    		GameEventsHub.OffCourtGroundHit -= OnOffCourtGroundHit;
        }

        private void OnBallGroundHit()
        {
    		MasterAudio.PlaySoundAndForget ("Ball bouncing");
        }

        private void OnLocalCharacterHit(float power, bool isMale)
        {
    		MasterAudio.PlaySoundAndForget ("HitBall");

            // The effort voice needs power strictly above 0.85; a hit at exactly 0.85 plays only
            // the racket sound.
            if (power > 0.85f)
            {
                if (isMale)
                {
    				MasterAudio.PlaySoundAndForget ("Player_effort_male");
                }
                else
                {
    				MasterAudio.PlaySoundAndForget ("Player_effort_female");
                }
            }
        }

        private void OnScoreChanged(int playerAGames, int playerBGames, int playerAScore, int playerBScore)
        {
            // DOTween runs the referee call one second later, and the lambda captures these four
            // values, so a newer score change within that second does not alter this call.
            DOVirtual.DelayedCall(1f, () => 
                {
                    ProcessScoreChanged(playerAGames, playerBGames, playerAScore, playerBScore);
                });
        }

        private void ProcessScoreChanged(int playerAGames, int playerBGames, int playerAScore, int playerBScore)
        {
            // Zero points on both sides means a finished game or the start of the match. Reaching
            // GamesNeededToWin on either side ends the match: announce it and fade the crowd out
            // over 1 second. With no games won yet, nothing plays.
            if (playerAScore == 0 && playerBScore == 0)
            {
                if (playerAGames == InOutGameExchangeLayer.GamesNeededToWin ||
                    playerBGames == InOutGameExchangeLayer.GamesNeededToWin)
                {
    				MasterAudio.PlaySoundAndForget ("Referee_JeuSetMatch");
    				MasterAudio.FadeOutAllOfSound ("CrowdBackgroundNoise",1f);
                }
                else if (playerAGames > 0 || playerBGames > 0)
                {
    				MasterAudio.PlaySoundAndForget ("Referee_Jeu");
                }
            }
            else if (playerAScore <= 3 && playerBScore <= 3)
            {
    			// Player B's score comes first in the clip name, e.g. playerBScore 2 and
    			// playerAScore 3 give "Referee_30-40". The returned result's ActingVariation is
    			// used below to queue the match-ball call after this one.
    			var r=MasterAudio.PlaySound (string.Format ("Referee_{0}-{1}", ScoreToString (playerBScore), ScoreToString (playerAScore)));
    			// Match point for A needs A at 40, B below 40 and A one game from winning. At
    			// 40-40 this branch is still taken, so neither side gets a match-ball call.
    			if (playerAScore == 3)
    			{
    				if (playerBScore < 3 && playerAGames == (InOutGameExchangeLayer.GamesNeededToWin - 1))
    				{
    					r.ActingVariation.SoundFinished += PlayMatchBallSound;
    				}
    			}
    			else if (playerBScore == 3)
    			{
    				if (playerBGames == (InOutGameExchangeLayer.GamesNeededToWin - 1))
    				{
    					r.ActingVariation.SoundFinished += PlayMatchBallSound;
    				}
    			}

            }
            else if (playerAScore == playerBScore)
            {
    			MasterAudio.PlaySoundAndForget ("Referee_Egalite");
            }
            else
            {
    			// Unequal points with one above 3 mean advantage; the match-ball call is queued
    			// when either player is one game from winning, whichever side holds the advantage.
    			var r=MasterAudio.PlaySound ("Referee_Avantage");
    			if (playerAGames == (InOutGameExchangeLayer.GamesNeededToWin - 1) ||
                    playerBGames == (InOutGameExchangeLayer.GamesNeededToWin - 1))
                {
    				r.ActingVariation.SoundFinished += PlayMatchBallSound;
                }
            }
        }

        private void OnDeltaScore(bool isLocal, bool match, bool game, bool point)
        {
            float crowdProbability;
            if (match || game)
            {
                crowdProbability = CROWD_GAME_REACTION_PROBABILITY;
            }
            else
            {
                crowdProbability = CROWD_POINT_REACTION_PROBABILITY;
            }

            if (isLocal)
            {
    			PlaySoundWithProbability("Crowd celebrating points", crowdProbability);
            }
            else
            {
    			PlaySoundWithProbability("Crowd disappointed", crowdProbability);
            }
        }

    	private void OnOffCourtGroundHit()
    	{
    		MasterAudio.PlaySoundAndForget ("Referee_Out");
    	}

        private void PlayMatchBallSound()
        {
    		MasterAudio.PlaySoundAndForget ("Referee_BalleDeMatch");
        }

        private void PlaySoundWithProbability(string sound, float probability)
        {
            // With probability 1 the sound always plays; with 0.4 it plays when Random.value lands
            // in the lower 40% of its range.
            if (Random.value <= probability)
            {
    			MasterAudio.PlaySoundAndForget (sound);
            }
        }

        /// <summary>
        /// Maps point indices 0–3 to the tennis labels used in referee clip names; any other value
        /// logs an error and yields "ERR".
        /// </summary>
        private string ScoreToString(int score)
        {
            string str = string.Empty;

            switch(score)
            {
                case 0:
                    str = "0";
                    break;
                case 1:
                    str = "15";
                    break;
                case 2:
                    str = "30";
                    break;
                case 3:
                    str = "40";                
                    break;

                default:
                    Debug.LogError("TmpScorePanel.ScoreToString: Unexpected score for converting into string: " + score);
                    str = "ERR";
                    break;
            }

            return str;
        }
    }
}
