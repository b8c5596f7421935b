/*
 * Shows the player's hearts in one of three ways, chosen once by Setup: a 24-hour countdown when
 * hearts are infinite, a 15-minute countdown when there are none, or five heart icons filled in
 * quarters otherwise. Setup hides both the icon row and the text, then shows only what its chosen
 * state needs and toggles the button. Update redraws from the stored values every frame. Button
 * clicks are forwarded through the OnClick event while the panel is enabled.
 */
using System;
using Selrolor.WelnoNex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    public class HeartsPanel : MonoBehaviour
    {
        [SerializeField]
        private GameObject heartsContainer;
        [SerializeField]
        private HeartUI[] hearts;
        [SerializeField]
        private TMPro.TextMeshProUGUI uiTextHeartsNum;

        [SerializeField]
        private Button button;

        /// <summary>
        /// Hidden from the inspector, so listeners are added from code. The button forwards its
        /// clicks here.
        /// </summary>
        [HideInInspector]
        public UnityEvent OnClick;

        private const float LERP_SPEED = 1.5f;

        private enum HeartsPanelState
        {
            None,
            WaitingInfinite,
            Waiting,
            Animating
        }

        /// <summary>
        /// Starts as None, in which Update draws nothing, until Setup is called.
        /// </summary>
        private HeartsPanelState state;

        private bool infiniteHearts;

        private DateTime infiniteUseTime;
        private DateTime useTime;
        private DateTime currentTime;

        private int initialNum;
        private int targetNum;

        private float currentNum;

        public void Setup(bool infiniteHearts, DateTime infiniteUseTime, DateTime useTime, DateTime currentTime, int initialHeartsNum, int targetHeartsNum)
        {
            this.infiniteHearts = infiniteHearts;
            this.infiniteUseTime = infiniteUseTime;
            this.useTime = useTime;
            this.currentTime = currentTime;
            initialNum = initialHeartsNum;
            targetNum = targetHeartsNum;

            currentNum = initialNum;

            if (heartsContainer)
            {
                heartsContainer.SetActive(false);
            }

            if (uiTextHeartsNum)
            {
                uiTextHeartsNum.gameObject.SetActive(false);
            }

            // Infinite hearts take priority over any heart count: the button is disabled and only
            // the countdown text is shown.
            if (this.infiniteHearts)
            {
                if (button)
                {
                    button.interactable = false;
                }

                if (uiTextHeartsNum)
                {
                    uiTextHeartsNum.gameObject.SetActive(true);
                }

                state = HeartsPanelState.WaitingInfinite;
            }
            else
            {
                if (button)
                {
                    button.interactable = true;
                }
                
                // A target of zero shows the refill countdown instead of empty hearts. Any other
                // target shows the icon row.
                if (targetHeartsNum == 0)
                {
                    if (uiTextHeartsNum)
                    {
                        uiTextHeartsNum.gameObject.SetActive(true);
                    }

                    state = HeartsPanelState.Waiting;
                }
                else
                {
                    if (heartsContainer)
                    {
                        heartsContainer.SetActive(true);
                    }

                    state = HeartsPanelState.Animating;
                }
            }
        }

        private void Awake()
        {

        }

        private void OnEnable()
        {
            if (button)
            {
                // Adding the listener in OnEnable and removing it in OnDisable keeps one forward
                // per enable, so clicks are not relayed twice after re-enabling.
                button.onClick.AddListener(OnClick.Invoke);
            }
        }

        private void OnDisable()
        {
            if (button)
            {
                button.onClick.RemoveListener(OnClick.Invoke);
            }
        }

        /// <summary>
        /// currentTime is only set by Setup, so the countdown texts stay the same each frame until
        /// Setup is called again.
        /// </summary>
        private void Update()
        {
            switch (state)
            {
                case HeartsPanelState.WaitingInfinite:
                    if (uiTextHeartsNum)
                    {
                        // Shows the hours and minutes left of the 24 hours from infiniteUseTime.
                        // TimeSpan.Hours drops whole days, so a span of 25 hours would read 01:00.
                        TimeSpan timePassed = infiniteUseTime.AddHours(24) - currentTime;
                        uiTextHeartsNum.text = string.Format("{0}:{1}", timePassed.Hours.ToString("00"), timePassed.Minutes.ToString("00"));
                    }

                    break;
                case HeartsPanelState.Waiting:
                    if (uiTextHeartsNum)
                    {
                        // Shows the minutes and seconds left of the 15 minutes after useTime. For
                        // example, a useTime of 10:00:00 and a currentTime of 10:05:30 give 09:30.
                        TimeSpan timePassed = useTime.AddMinutes(15) - currentTime;
                        uiTextHeartsNum.text = string.Format("{0}:{1}", timePassed.Minutes.ToString("00"), timePassed.Seconds.ToString("00"));
                    }
                    break;
                case HeartsPanelState.Animating:
                    // Icons are set only when exactly five are assigned, giving five hearts of
                    // four pieces each, 20 pieces in all.
                    if (hearts.Length == 5)
                    {
                        // Hearts are filled left to right, four pieces at a time. For example, a
                        // target of 10 gives 4, 4, 2, 0, 0.
                        int remainedHearts = targetNum;

                        for (int i = 0; i < 5; i++)
                        {
                            if (remainedHearts > 0)
                            {
                                remainedHearts -= 4; // no hearts is more than 4, if no hearts is 2 => this cycle remaining = -2, with it will be 0 and second 2
                                if (remainedHearts < 0)
                                {
                                    SetHeartPieces(i, 4 + remainedHearts);
                                }
                                else
                                {
                                    SetHeartPieces(i, 4);
                                }
                            }
                            else
                            {
                                SetHeartPieces(i, 0);
                            }
                        }
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Passes the piece count to the heart at that index, skipping empty slots.
        /// </summary>
        private void SetHeartPieces(int index, int number)
        {
            if (hearts.Length >= index && hearts[index] != null)
            {
                hearts[index].SetHeartNumber(number);
            }
        }
    }
}
