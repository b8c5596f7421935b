/*
 * Builds the solo mode stage list from JSON. FromJson deserializes an array of dictionaries and
 * hands each one to SoloModeStageData.FromDictionary, which copies and checks every field and
 * returns null on the first missing or invalid one. Any null stage makes FromJson discard
 * everything and return null, so a config is either complete or absent. Stages are then found by
 * number with a linear scan.
 */
using Selrolor.Belvinia.Protocol;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    [System.Serializable]
    public class SoloModeStageData
    {
        public uint Stage;
        public uint Season;
        public string Court;
        public int Games;
        public uint InitialPlayerGames;
        public uint InitialOpponentGames;
        public uint PlayerScore;
        public uint OpponentScore;
        public uint Difficulty;

        /// <summary>
        /// Every key is required; the first missing or out-of-range field logs an error and returns
        /// null, leaving no partly filled stage.
        /// </summary>
        public static SoloModeStageData FromDictionary(Dictionary<string, object> dictionary)
        {
            SoloModeStageData stageData = new SoloModeStageData();

            object value;
            if (dictionary.TryGetValue("stage", out value))
            {
                // Convert.ToUInt32 throws, rather than returning null, when the value is negative
                // or not numeric, so such input escapes as an exception instead of the logged
                // null.
                stageData.Stage = System.Convert.ToUInt32(value);
            }
            else
            {
                Debug.LogError("Stage missing");
                return null;
            }

            if (dictionary.TryGetValue("season", out value))
            {
                stageData.Season = System.Convert.ToUInt32(value);
            }
            else
            {
                Debug.LogError("Season missing");
                return null;
            }

            if (dictionary.TryGetValue("court", out value))
            {
                // A non-string value becomes null through the as cast rather than failing.
                stageData.Court = value as string;
            }
            else
            {
                Debug.LogError("Court missing");
                return null;
            }

            // Games must be read before the initial game counts, because both are checked against
            // it.
            if (dictionary.TryGetValue("games", out value))
            {
                stageData.Games = System.Convert.ToInt32(value);
            }
            else
            {
                Debug.LogError("Games missing");
                return null;
            }

            if (dictionary.TryGetValue("initialPlayerGames", out value))
            {
                uint initialPlayerGames = System.Convert.ToUInt32(value);

                // The starting count must be strictly below Games: with Games 6, a value of 5 is
                // kept and 6 is rejected.
                if (initialPlayerGames < stageData.Games)
                {
                    stageData.InitialPlayerGames = initialPlayerGames;
                }
                else
                {
                    Debug.LogError("InitialPlayerGames invalid");
                    return null;
                }
            }
            else
            {
                Debug.LogError("InitialPlayerGames missing");
                return null;
            }

            if (dictionary.TryGetValue("initialOpponentGames", out value))
            {
                uint initialOpponentGames = System.Convert.ToUInt32(value);

                if (initialOpponentGames < stageData.Games)
                {
                    stageData.InitialOpponentGames = initialOpponentGames;
                }
                else
                {
                    Debug.LogError("InitialOpponentGames invalid");
                    return null;
                }
            }
            else
            {
                Debug.LogError("InitialOpponentGames missing");
                return null;
            }

            if (dictionary.TryGetValue("playerScore", out value))
            {
                uint playerScore = System.Convert.ToUInt32(value);

                // Scores from 0 to 3 inclusive are accepted; 4 or more rejects the stage.
                if (playerScore <= 3)
                {
                    stageData.PlayerScore = playerScore;
                }
                else
                {
                    Debug.LogError("PlayerScore invalid");
                    return null;
                }
            }
            else
            {
                Debug.LogError("PlayerScore missing");
                return null;
            }

            if (dictionary.TryGetValue("opponentScore", out value))
            {
                uint opponentScore = System.Convert.ToUInt32(value);

                if (opponentScore <= 3)
                {
                    stageData.OpponentScore = System.Convert.ToUInt32(value);
                }
                else
                {
                    Debug.LogError("OpponentScore invalid");
                    return null;
                }
            }
            else
            {
                Debug.LogError("OpponentScore missing");
                return null;
            }

            // Difficulty is copied with no range check.
            if (dictionary.TryGetValue("difficulty", out value))
            {
                stageData.Difficulty = System.Convert.ToUInt32(value);
            }
            else
            {
                Debug.LogError("Difficulty missing");
                return null;
            }

            return stageData;
        }
    }

    public class SoloModeConfig
    {
        public List<SoloModeStageData> Stages;

        /// <summary>
        /// Returns null if any stage fails, dropping the stages already parsed.
        /// </summary>
        public static SoloModeConfig FromJson(string json)
        {
            SoloModeConfig config = new SoloModeConfig();
            config.Stages = new List<SoloModeStageData>();

            JSONProtocolSerializer serializer = new JSONProtocolSerializer();
            IList<object> list = serializer.DeserializeMany(json);

            foreach (object dictionaryObject in list)
            {
                Dictionary<string, object> dictionary = dictionaryObject as Dictionary<string, object>;

                SoloModeStageData stageData = SoloModeStageData.FromDictionary(dictionary);

                if (stageData == null)
                {
                    Debug.LogError("Invalid stage");
                    return null;
                }

                config.Stages.Add(stageData);
            }

            return config;
        }

        /// <summary>
        /// Returns the first stage whose number matches, so a later duplicate stage number is never
        /// reached; with no match, stage is null and the result is false.
        /// </summary>
        public bool TryGetStageByNumber(uint number, out SoloModeStageData stage)
        {
            for (int i = 0; i < this.Stages.Count; i++)
            {
                if (this.Stages[i].Stage == number)
                {
                    stage = this.Stages[i];
                    return true;
                }
            }

            stage = null;
            return false;
        }
    }
}
