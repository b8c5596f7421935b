/*
 * Fills the stars panel on the same object with the current, target and maximum star counts from
 * the inherited data provider once on start, and silently does nothing if the provider or the
 * panel is missing.
 */
using Selrolor.WelnoNex.SagaMap.UIMasters;
using Selrolor.WelnoNex.SagaMap.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    [RequireComponent(typeof(StarsPanel))]
    public class StarsPanelMaster : BaseMaster
    {
        private StarsPanel starsPanel;

        #region MonoBehaviour

        private void Awake()
        {
            this.starsPanel = this.GetComponent<StarsPanel>();
        }

        private void Start()
        {
            if (this.DataProvider != null && this.starsPanel != null)
            {
                this.starsPanel.Setup(this.DataProvider.GetCurrentStarsNum(), this.DataProvider.GetTargetStarsNum(), this.DataProvider.GetMaxStarsNum());
            }
        }

        #endregion
    }
}
