/*
 * Populates the energy popup and relays its three buttons through UnityEvents that are wired while
 * the popup is enabled. Setup shows either the full-energy panel or the refilling panel with a
 * 15-minute countdown, then writes the refill and infinite-energy price labels. With infinite
 * hearts, it asks to be closed instead.
 */
using System;
using I2.Loc;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.ProfileManagers;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    public class HeartsPopup : MonoBehaviour
    {
        /// <summary>
        /// Listeners are attached from code, and each button invokes its matching event.
        /// </summary>
        [HideInInspector]
        public UnityEvent OnHardCurrencyRefillClick;
        [HideInInspector]
        public UnityEvent OnInfiniteEnergyClick;
        [HideInInspector]
        public UnityEvent OnCloseClick;

        
        [SerializeField]
        private GameObject fullEnergy;
        [SerializeField]
        private GameObject refilling;
        [SerializeField]
        private TextMeshProUGUI refillText;


        [SerializeField]
        private Button hardCurrencyRefillButton;
        [SerializeField]
        private TextMeshProUGUI hardCurrencyRefillText;

        [SerializeField]
        private Button infiniteEnergyButton;
        [SerializeField]
        private TextMeshProUGUI infiniteEnergyPriceText;

        [SerializeField]
        private Button closeButton;

        private void Awake()
        {
        }

        private void OnEnable()
        {
            if (hardCurrencyRefillButton)
            {
                hardCurrencyRefillButton.onClick.AddListener(OnHardCurrencyRefillClick.Invoke);
            }

            if (infiniteEnergyButton)
            {
                infiniteEnergyButton.onClick.AddListener(OnInfiniteEnergyClick.Invoke);
            }

            if (closeButton)
            {
                closeButton.onClick.AddListener(OnCloseClick.Invoke);
            }
        }

        private void OnDisable()
        {
            if (hardCurrencyRefillButton)
            {
                hardCurrencyRefillButton.onClick.RemoveListener(OnHardCurrencyRefillClick.Invoke);
            }

            if (infiniteEnergyButton)
            {
                infiniteEnergyButton.onClick.RemoveListener(OnInfiniteEnergyClick.Invoke);
            }

            if (closeButton)
            {
                closeButton.onClick.RemoveListener(OnCloseClick.Invoke);
            }
        }

        public void Setup(bool infiniteHearts, string infiniteEnergyPrice, int hearts, DateTime useTime, DateTime currentTime)
        {
            // If any of the three panel references is missing, Setup returns before changing
            // anything, including the price labels.
            if (fullEnergy == null)
            {
                return;
            }

            if (refilling == null)
            {
                return;
            }

            if (refillText == null)
            {
                return;
            }

            // Both panels are hidden first so that only the one chosen below is visible.
            fullEnergy.SetActive(false);
            refilling.SetActive(false);

            // With infinite hearts, the popup requests its own close and returns before the price
            // labels are written.
            if (infiniteHearts)
            {
                OnCloseClick.Invoke();
                return;
            }
            else
            {
                // Full energy means exactly 20 hearts, the value set by a refill or an
                // infinite-energy grant. Any other count is treated as refilling.
                if (hearts == 20)
                {
                    fullEnergy.SetActive(true);
                }
                else
                {
                    refilling.SetActive(true);
                    // Shows the minutes and seconds left until 15 minutes after useTime. For
                    // example, 7 minutes 5 seconds remaining reads "More energy? 07:05".
                    TimeSpan timePassed = useTime.AddMinutes(15) - currentTime;
                    refillText.text = string.Format("More energy? {0}:{1}", timePassed.Minutes.ToString("00"), timePassed.Seconds.ToString("00"));
                }
            }

            if (hardCurrencyRefillText != null)
            {
                // The 10 shown here must match the price charged in
                // SagaMapWelnoNexEventHandler.BuyRefill.
                hardCurrencyRefillText.text = string.Format("Refill energy for {0} gold balls", 10.ToString());
            }

            if (infiniteEnergyPriceText != null)
            {
                // The price string is shown exactly as the caller passes it, with no formatting
                // here.
                infiniteEnergyPriceText.text = string.Format("Infinite energy: {0}", infiniteEnergyPrice);
            }
        }
    }
}
