/*
 * Sets up a reward point on the saga map for one level index. On start it checks that the data
 * provider knows the level and asks SagaMapRewardController whether that level's reward has been
 * given. It then passes that flag, with the serialized icon, to the child RewardPoint.
 */
using Selrolor.WelnoNex.SagaMap.DataStructures;
using Selrolor.WelnoNex.SagaMap.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    public class RewardPointMaster : BaseMaster
    {
        [SerializeField]
        private Sprite rewardIcon = null;

        /// <summary>
        /// The level index defaults to 1 and is set per instance in the inspector; it keys both the
        /// provider lookup and the reward check.
        /// </summary>
        [SerializeField]
        private int levelIndex = 1;

        private LevelInfo levelInfo = null;

        private RewardPoint rewardPoint = null;

        #region MonoBehaviour

        private void Awake()
        {
            this.rewardPoint = this.GetComponentInChildren<RewardPoint>();
        }

        private void Start()
        {
            var dataProvider = this.DataProvider;

            if (dataProvider != null)
            {
                // The level info is only checked for existence; none of its fields are used here.
                this.levelInfo = dataProvider.GetLevelInfo(this.levelIndex);

                if (this.levelInfo != null)
                {
                    if (this.rewardPoint)
                    {
                        var isRewardGiven = SagaMapRewardController.IsRewardGiven(this.levelIndex);
                        rewardPoint.Setup(isRewardGiven, this.rewardIcon);
                    }
                    else
                    {
                        Debug.LogError("RewardPointMaster: reference to RewardPoint must be not null!", this);
                    }
                }
                else
                {
                    Debug.LogError("RewardPointMaster: Failed to get level info from data provider: " + this.levelIndex, this);
                }
            }
            else
            {
                Debug.LogError("RewardPointMaster: Data provider must be not null!", this);
            }
        }

        #endregion
    }
}
