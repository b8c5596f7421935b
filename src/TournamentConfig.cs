/*
 * Serializable tournament definitions and the skin name constants, with the buy-in refund derived
 * from the fee.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    [System.Serializable]
    public class TournamentData
    {
        public string Id;
        public uint Fee;
        public string Cup;
        public bool Double;
        public int NumberOfGames;
        public int XP;
        public string StadiumId;
        public string RewardType;
        public uint Reward;
        public string Skin;
        public uint DoubleReward;
        public string DoubleBuyInType;
        public uint DoubleBuyInAmount;
        public uint DoubleRecoupAmount;

        public int MinPlayersOnline;
        public int MaxPlayersOnline;

        public uint RecoupAmount
        {
            get
            {
                // A double tournament refunds half the fee, truncated by the uint cast: a fee of
                // 25 gives 12.5 and returns 12; otherwise the whole fee comes back.
                if (this.Double)
                {
                    return (uint)(this.Fee * 0.5f);
                }

                return this.Fee;
            }
        }
    }

    [System.Serializable]
    public class TournamentConfig
    {
        public List<TournamentData> Tournaments;

        /// <summary>
        /// These are static readonly rather than const, so their values are read at run time.
        /// </summary>
        public static readonly string WIMBLEDON_SKIN = "Wimbledon";
        public static readonly string WELNONEX_SKIN = "WelnoNex";
    }
}
