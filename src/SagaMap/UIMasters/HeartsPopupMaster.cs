/*
 * Connects a hearts popup to the data provider and the event handler. It fills the popup at Start
 * and again whenever the provider runs its update callbacks. It forwards the refill and
 * infinite-energy buttons to the handler. Close, and the back button action registered at Start,
 * both hide the popup. When a slider is assigned, the popup slides out first and BasePopup
 * destroys it afterwards; without a slider, it is destroyed at once.
 */
namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    using UI;
    using UnityEngine;
    using Selrolor.WelnoNex.UI;
    
    /// <summary>
    /// Master for hearts popup.
    /// </summary>
    [RequireComponent(typeof(HeartsPopup), typeof(BasePopup))]
    public class HeartsPopupMaster : BaseMaster
    {
        /// <summary>
        /// The slider is optional. When it is null, the popup is shown without a slide and
        /// destroyed immediately on hide.
        /// </summary>
        [SerializeField] private MenuSlider slider;

        private BasePopup basePopup;
        private HeartsPopup heartsPopup;
        
        /// <summary>
        /// Awake runs before OnEnable on the same object, so both references are already set when
        /// OnEnable subscribes to them.
        /// </summary>
        private void Awake()
        {
            basePopup = GetComponent<BasePopup>();
            heartsPopup = GetComponent<HeartsPopup>();
        }
        
        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the add and remove calls
            // paired, so a disabled popup gets no provider refreshes or button clicks.
            if (DataProvider != null)
            {
                DataProvider.AddUpdateCallback(UpdatePopup);
            }

            if (heartsPopup != null)
            {
                heartsPopup.OnHardCurrencyRefillClick.AddListener(BuyRefill);
                heartsPopup.OnInfiniteEnergyClick.AddListener(BuyInfiniteEnergy);
                heartsPopup.OnCloseClick.AddListener(ClosePopup);
            }
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            if (DataProvider != null)
            {
                DataProvider.RemoveUpdateCallback(UpdatePopup);
            }

            if (heartsPopup != null)
            {
                heartsPopup.OnHardCurrencyRefillClick.RemoveListener(BuyRefill);
                heartsPopup.OnInfiniteEnergyClick.RemoveListener(BuyInfiniteEnergy);
                heartsPopup.OnCloseClick.RemoveListener(ClosePopup);
            }
        }

        /// <summary>
        /// Start is called on the frame when a script is enabled just before
        /// any of the Update methods is called the first time.
        /// </summary>
        private void Start()
        {
            // show slider in instantly
            if (slider != null)
            {
                // The slider is snapped to hidden first, so Show starts from the hidden state.
                slider.HideInstantly();
                slider.Show(null);
            }

            UpdatePopup();
            // This registers HidePopup so the back button closes the popup. It runs after the
            // first UpdatePopup, so the popup is filled before it can be closed this way.
            BackButtonManager.Instance.AddSubBackAction(HidePopup, false);
        }

        private void UpdatePopup()
        {
            if (DataProvider != null)
            {
                if (heartsPopup != null)
                {
                    // The popup receives the target hearts count, not the current one, together
                    // with the infinite-energy state, price and timing values.
                    heartsPopup.Setup(
                        DataProvider.GetInfiniteHeartsState() ,
                        DataProvider.GetInfiniteEnergyPrice(),
                        DataProvider.GetTargetHeartsNum(),
                        DataProvider.GetEnergyUseTime(),
                        DataProvider.GetCurrentTime());
                }
                else
                {
                    Debug.LogError("HeartsPopup reference must be not null", this);                    
                }
            }
            else
            {
                Debug.LogError("Data provider must be not null", this);
            }
        }

        private void BuyRefill()
        {
            if (EventHandler != null)
            {
                EventHandler.BuyRefill();
            }
        }
        
        private void BuyInfiniteEnergy()
        {
            if (EventHandler != null)
            {
                EventHandler.DisplayInfiniteEnergyIAP();
            }
        }

        private void ClosePopup()
        {
            // Disabling this component first runs OnDisable. That removes the button listeners and
            // the update callback, so clicks and refreshes during the slide-out no longer reach
            // this popup.
            this.enabled = false;
            MasterAudioHelper.PlayButtonSound();
            // This removes the most recent back action, which pairs with the AddSubBackAction made
            // in Start, since this close path does not go through the back button.
            BackButtonManager.Instance.RemoveLastAction();
            HidePopup();
        }

        private void HidePopup()
        {
            if (basePopup != null)
            {
                if (slider != null)
                {
                    // The destroy is passed as the slider's completion callback, so the popup
                    // object stays alive until the slide-out ends.
                    slider.Hide(basePopup.DestroyPopup);
                }
                else
                {
                    basePopup.DestroyPopup();
                }
            }
        }
    }
}
