/*
 * Chooses the AI difficulty for a game from an AiModeDetectorInput snapshot. The checks run in a
 * fixed order: a tutorial game gets TutorialEasy, a game while the total count is three or less
 * gets Easy, and only after that does the stadium id decide. On stadium0, stadium1 and stadium2
 * the level moves among Easy, Medium and Hard based on the previous game's mode and result. The
 * other four listed stadiums always get Hard. Inconsistent or unrecognised input is reported
 * through Debug.LogError rather than exceptions, and None is returned when no rule matches.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class AiModeDetector
    {
        public AiModeDetector() {}

        ////////////////////////////////////////////////////////////////

        public AiMode Detect (AiModeDetectorInput input)
        {
            // A null input is the only case that returns before any rule is applied.
            if (input == null)
            {
                Debug.LogError ("AiModeDetector.Detect: NULL input");
                return AiMode.None;
            }

            // Both consistency checks only log; the selection below still runs with the same
            // input.
            if (input.IsFirstGameEver && (input.GamesWonOutOfThreeLatest > 0))
            {
                Debug.LogError ("AiModeDetector.Detect: Impossible: first game ever and some games won already");
            }

            if (input.GamesWonOutOfThreeLatest > input.TotalNumberOfGames)
            {
                Debug.LogError ("AiModeDetector.Detect: Impossible: number of won games out of three latest can't be greater than TOTAL number of games");
            }

            AiMode result = AiMode.None;

            // Order matters here: a tutorial game is TutorialEasy even among the first three
            // games, and a game with a count of 3 or less is Easy even when its stadium id is
            // unknown, so no error is logged for it.
            if (input.IsTutorialGame)
            {
                result = AiMode.TutorialEasy;
            }
            else if (input.TotalNumberOfGames <= 3)
            {
                result = AiMode.Easy;
            }
            else if ((input.StadiumId == "stadium0") || (input.StadiumId == "stadium1"))
            {
                // None or TutorialEasy as the previous mode restarts at Easy. A win moves up one
                // level and a loss drops back, but a Medium loss drops two levels to Easy, while a
                // Hard loss only falls to Medium.
                if ((input.PrevGameAIMode == AiMode.None) ||
                    (input.PrevGameAIMode == AiMode.TutorialEasy))
                {
                    result = AiMode.Easy;
                }
                else if (input.PrevGameAIMode == AiMode.Easy)
                {
                    if (input.PrevGameWon)
                    {
                        result = AiMode.Medium;
                    }
                    else
                    {
                        result = AiMode.Easy;
                    }
                }
                else if (input.PrevGameAIMode == AiMode.Medium)
                {
                    if (input.PrevGameWon)
                    {
                        result = AiMode.Hard;
                    }
                    else
                    {
                        result = AiMode.Easy;
                    }
                }
                else if (input.PrevGameAIMode == AiMode.Hard)
                {
                    if (input.PrevGameWon)
                    {
                        result = AiMode.Hard;
                    }
                    else
                    {
                        result = AiMode.Medium;
                    }
                }
                else
                {
                    // Any other previous mode leaves result at None, so the final check logs a
                    // second error.
                    Debug.LogError ("Unknown AI mode: " + input.PrevGameAIMode);
                }
            }
            else if (input.StadiumId == "stadium2")
            {
                if ((input.PrevGameAIMode == AiMode.None) ||
                    (input.PrevGameAIMode == AiMode.TutorialEasy))
                {
                    result = AiMode.Easy;
                }
                else if (input.PrevGameAIMode == AiMode.Easy)
                {
                    // Unlike Stadiums 0-1, here we switch to Medium from Easy ANYWAY,
                    // unlike for Stadium 0-1, where we badge the player for the good game
                    result = AiMode.Medium;
                }
                else if (input.PrevGameAIMode == AiMode.Medium)
                {
                    // Unlike stadium0 and stadium1, a Medium loss here keeps Medium instead of
                    // falling to Easy.
                    if (input.PrevGameWon)
                    {
                        result = AiMode.Hard;
                    }
                    else
                    {
                        result = AiMode.Medium;
                    }
                }
                else if (input.PrevGameAIMode == AiMode.Hard)
                {
                    if (input.PrevGameWon)
                    {
                        result = AiMode.Hard;
                    }
                    else
                    {
                        result = AiMode.Medium;
                    }
                }
                else
                {
                    Debug.LogError ("Unknown AI mode: " + input.PrevGameAIMode);
                }
            }
            else if ((input.StadiumId == "stadium3") || (input.StadiumId == "stadium4") || (input.StadiumId == "stadium_london") || (input.StadiumId == "stadium_us"))
            {
                // The previous mode and result are ignored for these stadiums.
                result = AiMode.Hard;
            }
            else
            {
                // A null or unlisted id lands here, and the method then returns None.
                Debug.LogError ("Unknown stadium id: " + input.StadiumId);
            }
            
            if (result == AiMode.None)
            {
                Debug.LogError ("AiModeDetector.Detect: AiMode is not detected successfully");
            }

            return result;
        }
    }
}
