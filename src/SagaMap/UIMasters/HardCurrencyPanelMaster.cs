namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    using UI;
    using UnityEngine;
    
    /// <summary>
    /// Master for managing silver balls HUD.
    /// </summary>
    [RequireComponent(typeof(HardCurrencyPanel))]
    public class HardCurrencyPanelMaster : BaseMaster
    {
        private HardCurrencyPanel hardCurrencyPanel;

        private void Awake()
        {
            // Fetched in Awake so the panel reference exists before OnEnable and Start use it.
            hardCurrencyPanel = GetComponent<HardCurrencyPanel>();
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            // The callback registers on enable and unregisters on disable, so a disabled panel
            // never gets provider updates and re-enabling adds no duplicate.
            if (DataProvider != null)
            {
                DataProvider.AddUpdateCallback(UpdatePanel);
            }
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            if (DataProvider != null)
            {
                DataProvider.RemoveUpdateCallback(UpdatePanel);
            }
        }

        /// <summary>
        /// Start is called on the frame when a script is enabled just before
        /// any of the Update methods is called the first time.
        /// </summary>
        private void Start()
        {
            // Start sets the first values; later changes come through the update callback, each
            // restarting the ease from the provider's initial count.
            UpdatePanel();
        }

        private void UpdatePanel()
        {
            if (DataProvider != null)
            {
                if (hardCurrencyPanel != null)
                {
                    // Both initial and target counts are passed, so the panel eases from one to
                    // the other instead of jumping.
                    hardCurrencyPanel.Setup(DataProvider.GetInitialHardCurrencyNum(), DataProvider.GetTargetHardCurrencyNum());
                }
                else
                {
                    Debug.LogError("silverBallsPanel reference must be not null!", this);
                }
            }
            else
            {
                Debug.LogError("Data provider must be not null!", this);
            }
        }
    }
}
