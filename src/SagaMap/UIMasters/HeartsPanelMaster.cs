namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    using UI;
    using UnityEngine;
    
    /// <summary>
    /// Master for managing hearts panel.
    /// </summary>
    [RequireComponent(typeof(HeartsPanel))]
    public class HeartsPanelMaster : BaseMaster
    {
        private HeartsPanel heartsPanel;
        
        private void Awake()
        {
            heartsPanel = GetComponent<HeartsPanel>();
        }

        /// <summary>
        /// Start is called on the frame when a script is enabled just before
        /// any of the Update methods is called the first time.
        /// </summary>
        private void Start()
        {
            // Start checks the provider here because UpdatePanel itself dereferences DataProvider
            // without a null check.
            if (DataProvider != null)
            {
                UpdatePanel();
            }
            else
            {
                Debug.LogError("Data provider must be not null!", this);
            }
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            // Provider updates and panel clicks are subscribed only while enabled; both are
            // removed in OnDisable to keep the handlers balanced.
            if (DataProvider != null)
            {
                DataProvider.AddUpdateCallback(UpdatePanel);
            }

            if (heartsPanel)
            {
                heartsPanel.OnClick.AddListener(OpenHeartsPopup);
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

            if (heartsPanel)
            {
                heartsPanel.OnClick.RemoveListener(OpenHeartsPopup);
            }
        }

        private void UpdatePanel()
        {
            if (heartsPanel != null)
            {
                // All the hearts state is passed in a single Setup call: infinite-hearts state,
                // its end time, energy use time, current time, and current and target heart
                // counts.
                heartsPanel.Setup(DataProvider.GetInfiniteHeartsState(), DataProvider.GetInfiniteEnergyTime(), DataProvider.GetEnergyUseTime(), DataProvider.GetCurrentTime(), DataProvider.GetCurrentHeartsNum(), DataProvider.GetTargetHeartsNum());
            }
            else
            {
                Debug.LogError("heartsPanel reference must be not null!", this);
            }
        }

        /// <summary>
        /// Clicking the hearts panel only asks the event handler to open the popup; this class
        /// never builds it.
        /// </summary>
        private void OpenHeartsPopup()
        {
            if (EventHandler != null)
            {
                EventHandler.OpenHeartsPopup();
            }
            else
            {
                Debug.LogError("HeartsPanel: Event handler must be not null!", this);
            }
        }
    }
}
