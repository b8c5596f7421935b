/*
 * Fills in a level-details popup from a LevelInfo, the current time and the local player's name
 * and avatar. It forwards its play and close buttons to two public events. Setup resets the status
 * bodies and stars, writes the date, level number and both players, shows the unlocked or complete
 * look with stars, and picks one of three court backgrounds. Events are wired in OnEnable and
 * unwired in OnDisable, so the listeners exist only while the popup is active.
 */
namespace Selrolor.WelnoNex.SagaMap.UI
{
    using System;

    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    using DG.Tweening;

    using Selrolor.WelnoNex.SagaMap.DataStructures;

    public class LevelPointPopup : MonoBehaviour
    {
        /// <summary>
        /// Hidden from the Inspector, so both events can only be subscribed to from code.
        /// </summary>
        [HideInInspector]
        public UnityEngine.Events.UnityEvent OnPlayClick;

        [HideInInspector]
        public UnityEngine.Events.UnityEvent OnCloseClick;

        [SerializeField]
        private Button playButton;

        [SerializeField]
        private Button closeButton;

        [SerializeField]
        private TextMeshProUGUI uiLevelNumberText;

        [SerializeField]
        private GameObject uiUnlockedBody;
        [SerializeField]
        private GameObject uiCompleteBody;

        [SerializeField]
        private TextMeshProUGUI currentDateText;

        [SerializeField]
        private Text leftPlayerName;
        [SerializeField]
        private Image leftPlayerAvatar;

        [SerializeField]
        private Text rightPlayerName;
        [SerializeField]
        private Image rightPlayerAvatar;

        [SerializeField]
        private TextMeshProUGUI opponentPlayerName;

        [SerializeField]
        private GameObject starsContainer;

        [SerializeField]
        private GameObject leftStarFull;

        [SerializeField]
        private GameObject centerStarFull;

        [SerializeField]
        private GameObject rightStarFull;


        [SerializeField]
        private GameObject uiBackgroundClay;
        [SerializeField]
        private GameObject uiBackgroundGrass;
        [SerializeField]
        private GameObject uiBackgroundHard;

        /// <summary>
        /// Stands in for either player when their avatar sprite is null; Setup refuses to run
        /// without it.
        /// </summary>
        [SerializeField]
        private Sprite defaultAvatar;

        private void Awake()
        {

        }

        /// <summary>
        /// OnPlayClick and OnCloseClick are bound at enable time and removed with the same method
        /// groups in OnDisable, so toggling the popup does not stack duplicate calls.
        /// </summary>
        private void OnEnable()
        {
            if (playButton)
            {
                playButton.onClick.AddListener(OnPlayClick.Invoke);
            }

            if (closeButton)
            {
                closeButton.onClick.AddListener(OnCloseClick.Invoke);
            }
        }

        private void OnDisable()
        {
            if (playButton)
            {
                playButton.onClick.RemoveListener(OnPlayClick.Invoke);
            }

            if (closeButton)
            {
                closeButton.onClick.RemoveListener(OnCloseClick.Invoke);
            }
        }

        /// <summary>
        /// Requires every reference checked below. opponentPlayerName and the three backgrounds are
        /// optional and handled separately further down.
        /// </summary>
        public void Setup(
            LevelInfo levelInfo,
            DateTime currentTime,
            string playerName,
            Sprite playerAvatar)
        {
            // Any missing required reference makes Setup return silently before changing anything,
            // so the popup keeps its previous contents.
            if (!uiLevelNumberText)
            {
                return;
            }
            if (!uiUnlockedBody)
            {
                return;
            }
            if (!uiCompleteBody)
            {
                return;
            }

            if (!leftPlayerName)
            {
                return;
            }
            if (!leftPlayerAvatar)
            {
                return;
            }

            if (!rightPlayerName)
            {
                return;
            }
            if (!rightPlayerAvatar)
            {
                return;
            }

            if (!currentDateText)
            {
                return;
            }

            if (!starsContainer)
            {
                return;
            }

            if (!leftStarFull)
            {
                return;
            }
            if (!centerStarFull)
            {
                return;
            }
            if (!rightStarFull)
            {
                return;
            }

            if (!defaultAvatar)
            {
                return;
            }



            // Everything status-related starts hidden, so a popup reused for another level drops
            // the previous level's body and stars.
            uiUnlockedBody.SetActive(false);
            uiCompleteBody.SetActive(false);

            starsContainer.SetActive(false);

            leftStarFull.SetActive(false);
            centerStarFull.SetActive(false);
            rightStarFull.SetActive(false);
            

            // Formats the date as month/day/year with no zero padding, so day 7 of month 3 reads
            // 3/7/ followed by the full year.
            currentDateText.text = String.Format("{0}/{1}/{2}", currentTime.Month, currentTime.Day, currentTime.Year);

            // LevelIndex is zero-based and shown one-based with at least two digits: index 0 gives
            // "01", 11 gives "12" and 99 gives "100".
            uiLevelNumberText.text = (levelInfo.LevelIndex + 1).ToString("00");


            leftPlayerName.text = playerName;
            // The check uses Unity's overloaded equality, so a destroyed sprite also falls back to
            // defaultAvatar.
            if (playerAvatar != null)
            {
                leftPlayerAvatar.sprite = playerAvatar;
            }
            else
            {
                leftPlayerAvatar.sprite = defaultAvatar;
            }

            rightPlayerName.text = levelInfo.opponentName;
            // The opponent name is written twice, once to the required right-side label and, when
            // assigned, to this extra TextMeshPro label.
            if (opponentPlayerName)
            {
                opponentPlayerName.text = levelInfo.opponentName;
            }
            if (levelInfo.opponentAvatar != null)
            {
                rightPlayerAvatar.sprite = levelInfo.opponentAvatar;
            }
            else
            {
                rightPlayerAvatar.sprite = defaultAvatar;
            }

            // Only the target status counts here. A locked level shows neither body, and so does
            // any other value.
            if (levelInfo.TargetStatus == LevelStatus.Unlocked)
                {
                    uiUnlockedBody.SetActive(true);
                }
                else if (levelInfo.TargetStatus == LevelStatus.Complete)
                {
                    uiCompleteBody.SetActive(true);
                    starsContainer.SetActive(true);

                    // Shows the same star count as the saga map marker, without animation.
                    // ZeroStars leaves an empty but visible star container.
                    if (levelInfo.TargetProgression == LevelProgression.OneStar)
                    {
                        leftStarFull.SetActive(true);
                    }
                    else if (levelInfo.TargetProgression == LevelProgression.TwoStars)
                    {
                        leftStarFull.SetActive(true);
                        centerStarFull.SetActive(true);
                    }
                    else if (levelInfo.TargetProgression == LevelProgression.ThreeStars)
                    {
                        leftStarFull.SetActive(true);
                        centerStarFull.SetActive(true);
                        rightStarFull.SetActive(true);
                    }
                }

                

            // The background only changes when all three backgrounds are assigned; otherwise
            // whatever was active before stays as it is. An unknown surface type leaves all three
            // hidden and logs an error.
            if (uiBackgroundClay && uiBackgroundGrass && uiBackgroundHard)
            {
                uiBackgroundClay.SetActive(false);
                uiBackgroundGrass.SetActive(false);
                uiBackgroundHard.SetActive(false);

                switch (levelInfo.SurfaceType)
                {
                    case CourtSurfaceType.Clay:
                        uiBackgroundClay.SetActive(true);
                        break;
                    case CourtSurfaceType.Grass:
                        uiBackgroundGrass.SetActive(true);
                        break;
                    case CourtSurfaceType.Hard:
                        uiBackgroundHard.SetActive(true);
                        break;
                    default:
                        Debug.LogError("Unknown surface type: " + levelInfo.SurfaceType.ToString());
                        break;
                }
            }
        }
    }
}
