/*
 * Holds the serializable list of stadium definitions with the string constants that name stadium
 * ids, surface types and the image path, and finds a stadium by id.
 */
using Selrolor.Belvinia.Entities;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    [System.Serializable]
    public class StadiumData
    {
        public string Id;
        public string Image;
        public int XP;
        public int LoseXP;
        public uint Price;
        public uint Fee;
        public int NumberOfGames;
        public string Color;
        public string SurfaceType;

        public int MinPlayersOnline;
        public int MaxPlayersOnline;

        public float AdBonus;
        public float AdBonusDouble;

        public string AssetBundle;
    }

    [System.Serializable]
    public class StadiumsConfig
    {
        public List<StadiumData> Stadiums;

        public const string STADIUM_ID_01 = "stadium0";
        public const string STADIUM_ID_02 = "stadium1";
        public const string STADIUM_ID_03 = "stadium2";
        public const string STADIUM_ID_04 = "stadium3";
        public const string STADIUM_ID_05 = "stadium4";

        public const string SURFACE_CLAY = "Clay";
        public const string SURFACE_GRASS = "Grass";
        public const string SURFACE_HARD = "Hard";

        /// <summary>
        /// Ends with a slash so an image name can be appended directly.
        /// </summary>
        public const string STADIUM_IMAGES_PATH = "StadiumImages/";

        /// <summary>
        /// Linear scan that returns the first entry whose Id equals the argument under ordinal,
        /// case-sensitive string comparison; with no match, stadium is null and the result is
        /// false.
        /// </summary>
        public bool TryGetStadiumById(string id, out StadiumData stadium)
        {
            for (int i = 0; i < this.Stadiums.Count; i++)
            {
                if (this.Stadiums[i].Id == id)
                {
                    stadium = this.Stadiums[i];
                    return true;
                }
            }

            stadium = null;
            return false;
        }
    }
}
