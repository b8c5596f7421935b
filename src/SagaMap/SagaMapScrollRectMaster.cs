/*
 * Scrolls the saga map to the player's progress once on start, using the data provider inherited
 * from BaseMaster.
 */
using Selrolor.WelnoNex.SagaMap.UIMasters;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap
{
    [RequireComponent(typeof(ScrollRect))]
    public class SagaMapScrollRectMaster : BaseMaster
    {
        private ScrollRect scrollRect;

        #region MonoBehaviour

        private void Awake()
        {
            this.scrollRect = this.GetComponent<ScrollRect>();
        }

        private void Start()
        {
            if (this.scrollRect && this.DataProvider != null)
            {
                // ScrollRect treats 0 as the bottom and 1 as the top, so the provider's value is
                // expected in that range.
                this.scrollRect.verticalNormalizedPosition = this.DataProvider.GetMapProgression();
            }
        }

        #endregion
    }
}
