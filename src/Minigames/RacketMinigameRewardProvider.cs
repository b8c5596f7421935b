/*
 * Holds a list of reward slots, each keyed by a column index and a premium flag, and picks one
 * slot at random in proportion to its Probability weight. GetRandomRewardColumnIndex returns only
 * the winning column. That column, passed to TryGetRewardForColumn with the same premium flag,
 * fetches the full entry. GetStaticProvider builds a hard-coded table with ten non-premium and ten
 * premium entries covering columns 0 to 9. The serialized Rewards list can instead be filled from
 * inspector or config data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.Minigames
{
    [System.Serializable]
    public class RacketMinigameRewardProvider
    {

        /// <summary>
        /// One reward slot. ColumnIndex together with IsPremium is the lookup key. Probability is a
        /// relative weight within its premium group, so the weights need not add up to 1.
        /// </summary>
        [System.Serializable]
        public struct RacketMinigameReward
        {
            public string RewardKey;
            public uint RewardQuantity;
            public string Text;
            public int ColorIndex;
            public int ColumnIndex;
            public bool IsPremium;
            public float Probability;

            /// <summary>
            /// Builds a new pair from the two fields on every read, so changing the returned pair
            /// leaves the struct untouched.
            /// </summary>
            public KeyValuePair<string, uint> Reward { get {return new KeyValuePair<string, uint>(RewardKey, RewardQuantity); } }

            /// <summary>
            /// Splits the pair into RewardKey and RewardQuantity. In the argument order isPremium
            /// comes before columnIndex, which is the reverse of the field order.
            /// </summary>
            public RacketMinigameReward(KeyValuePair<string, uint> reward, string text, int colorIndex, bool isPremium, int columnIndex, float probability)
            {
                RewardKey = reward.Key;
                RewardQuantity = reward.Value;
                Text = text;
                ColorIndex = colorIndex;
                IsPremium = isPremium;
                ColumnIndex = columnIndex;
                Probability = probability;
            }
        }    

        /// <summary>
        /// Both lookups read this list directly, so it must be non-null before either is called.
        /// </summary>
        [SerializeField]
        private List<RacketMinigameReward> Rewards;
    
        public RacketMinigameRewardProvider()
        {
            
        }

        /// <summary>
        /// Each group gives every one of its ten columns a weight of 0.1. Each group therefore sums
        /// to about 1.0, and every column has roughly a one-in-ten chance.
        /// </summary>
        public static RacketMinigameRewardProvider GetStaticProvider()
        {
        return new RacketMinigameRewardProvider()
        {
            Rewards = new List<RacketMinigameReward> {
                new RacketMinigameReward(new KeyValuePair<string, uint>( "PremiumBag", 1), "1", 0, false, 0, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 1000), "1K", 1, false, 1, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.HardCurrency, 10), "10", 2, false, 2, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 2000), "2000",3, false, 3, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 3500), "3500",4, false, 4, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 3000), "3000",4, false, 5, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 2000), "2000",3, false, 6, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.HardCurrency, 10), "10",2, false, 7, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 1000), "1K",1, false, 8, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( "PremiumBag", 1), "1",0, false, 9, 0.1f),

                new RacketMinigameReward(new KeyValuePair<string, uint>( "PremiumBag", 1), "1",0, true, 0, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 3000), "3K",1, true, 1, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.HardCurrency, 20), "20",2, true, 2, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 6000), "6000",4, true, 3, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 10000), "10K",4, true, 4, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( "PremiumBag", 1), "1",3, true, 5, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.HardCurrency, 10), "10",2, true, 6, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 5000), "5000",3, true, 7, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( CurrencyHelper.SoftCurrency, 1000), "1K",1, true, 8, 0.1f),
                new RacketMinigameReward(new KeyValuePair<string, uint>( "PremiumBag", 1), "1",0, true, 9, 0.1f),

            }
            };
        }

        public int GetRandomRewardColumnIndex(bool isPremium)
        {
            // The first pass sums the weights of entries in the requested group and copies them
            // into tmpList, so the second pass walks the same order.
            float maxProbability = 0;
            List<RacketMinigameReward> tmpList = new List<RacketMinigameReward>();
            for (int i=0; i < Rewards.Count; i++)
            {
                if(Rewards[i].IsPremium == isPremium)
                {
                    maxProbability += Rewards[i].Probability;
                    tmpList.Add(Rewards[i]);
                }
            }
            // This branch is hit when no entry matches the flag or every matching weight is 0. It
            // logs and falls back to column 0.
            if(maxProbability == 0)
            {
                
                Debug.LogError("Probability sum is 0!, probably probabilities were not set in the config file!");
                return 0;
            }
            // Draws a point in [0, total] and walks cumulative weights until the point falls below
            // one. With ten weights of 0.1, a draw of 0.37 gives running sums 0.1, 0.2, 0.3, 0.4;
            // the fourth entry wins, which is column 3 in the static table.
            float outerSum = Random.Range (0, maxProbability);
            maxProbability = 0;
           foreach(var item in tmpList)
            {
                maxProbability+=item.Probability;
                if (outerSum < maxProbability)
                    return item.ColumnIndex;
            }
            // This is reached when the draw is not below the last running sum, for example when it
            // equals the total exactly. It logs and returns column 0.
            Debug.LogError("Failed to get random value!");
            return 0;
        }

        /// <summary>
        /// Returns the first entry matching both the flag and the column, so any later duplicate is
        /// ignored. On a miss it gives back a default struct (null strings, zero numbers) and
        /// false.
        /// </summary>
        public bool TryGetRewardForColumn(int columnIndex, out RacketMinigameReward reward, bool isPremium)
        {
            int index = Rewards.FindIndex (obj => obj.IsPremium == isPremium && obj.ColumnIndex == columnIndex);
            if (index >= 0) {
                reward = Rewards [index];
                return true;
            } else {
                reward = new RacketMinigameReward ();
                return false;
            }
        }
    }
}
