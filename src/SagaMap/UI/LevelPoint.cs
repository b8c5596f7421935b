/*
 * Drives one level marker on a saga map, showing it as locked, unlocked or complete with up to
 * three stars and animating the change from a starting state to a target state with DOTween. A
 * caller passes both states to Setup. Setup hides every body and star, shows the starting look at
 * once, then queues timed sequences that swap bodies and pop in newly earned stars. The one
 * infinite sequence, the pulse on an unlocked level that is not changing, is held in a field so
 * that a later Setup or destruction can kill it. Clicks on the unlocked or complete buttons are
 * forwarded to a single public event.
 */
namespace Selrolor.WelnoNex.SagaMap.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    using DG.Tweening;

    using Selrolor.WelnoNex.SagaMap.DataStructures;

    public class LevelPoint : MonoBehaviour
    {
        /// <summary>
        /// Both the unlocked and the complete button forward their clicks here, so listeners cannot
        /// tell which body was clicked; a locked marker has no button and never raises it.
        /// </summary>
        [Space(5)]
        public UnityEngine.Events.UnityEvent OnClick;

        [Header("References")]
        [SerializeField]
        private TextMeshProUGUI uiLevelNumberText;

        [SerializeField]
        private GameObject uiLockedBody;
        [SerializeField]
        private GameObject uiUnlockedBody;

        [SerializeField]
        private GameObject uiUnlockedCircle;

        [SerializeField]
        private GameObject uiCompleteBody;

        [SerializeField]
        private Button uiUnlockedButton;

        [SerializeField]
        private Button uiCompleteButton;

        [SerializeField]
        private GameObject uiLeftStarRoot;

        [SerializeField]
        private GameObject uiCenterStarRoot;

        [SerializeField]
        private GameObject uiRightStarRoot;

        [SerializeField]
        private GameObject uiLeftStarFull;

        [SerializeField]
        private GameObject uiCenterStarFull;

        [SerializeField]
        private GameObject uiRightStarFull;

        [SerializeField]
        private RectTransform uiPlayerMarkerPos;

        /// <summary>
        /// Holds only the infinite pulse started for an unlocked level with no status change; every
        /// other sequence ends by itself and is not tracked.
        /// </summary>
        private Sequence unlockedLoopSequence;

        /// <summary>
        /// Returns a real null, not a destroyed object, when the marker position is unassigned or
        /// destroyed, because Unity's object-to-bool test treats destroyed objects as missing.
        /// </summary>
        public Transform PlayerMarkerTransform
        {
            get
            {
                if (uiPlayerMarkerPos)
                {
                    return uiPlayerMarkerPos;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Expects initialStatus to be no further along than targetStatus: Locked may go to
        /// Unlocked, Unlocked to Complete, and Complete must stay Complete. The same holds for
        /// stars, which may only grow. levelNameText is shown as given.
        /// </summary>
        public void Setup(
            LevelStatus initialStatus,
            LevelStatus targetStatus,

            LevelProgression initialProgression,
            LevelProgression targetProgression,

            string levelNameText)
        {
            // Any missing reference makes Setup return silently before touching anything, so the
            // marker keeps whatever it showed before.
            if (!uiLockedBody)
            {
                return;
            }
            if (!uiUnlockedBody)
            {
                return;
            }
            if (!uiUnlockedCircle)
            {
                return;
            }
            if (!uiCompleteBody)
            {
                return;
            }
            if (!uiUnlockedButton)
            {
                return;
            }
            if (!uiCompleteButton)
            {
                return;
            }

            if (!uiLeftStarRoot)
            {
                return;
            }
            if (!uiCenterStarRoot)
            {
                return;
            }

            if (!uiRightStarRoot)
            {
                return;
            }

            if (!uiLeftStarFull)
            {
                return;
            }
            if (!uiCenterStarFull)
            {
                return;
            }

            if (!uiRightStarFull)
            {
                return;
            }

            // Everything starts hidden so that each branch below only has to switch on the pieces
            // it needs; without this, bodies left over from an earlier Setup call would stay
            // visible.
            uiLockedBody.SetActive(false);
            uiUnlockedBody.SetActive(false);
            uiCompleteBody.SetActive(false);

            uiLeftStarRoot.SetActive(false);
            uiCenterStarRoot.SetActive(false);
            uiRightStarRoot.SetActive(false);

            uiLeftStarFull.SetActive(false);
            uiCenterStarFull.SetActive(false);
            uiRightStarFull.SetActive(false);


            uiLevelNumberText.text = levelNameText;

            if (initialStatus == LevelStatus.Locked)
            {
                uiLockedBody.SetActive(true);

                // Locked with no change just leaves the lock body visible and draws no stars.
                if (targetStatus == initialStatus)
                {
                    // No change in state, skipping animation... 
                }
                else if (targetStatus == LevelStatus.Unlocked)
                {
                    // The lock body waits 0.5 s, grows to 1.5 by 0.75 s, shrinks to 0.5 by 1.0 s
                    // and is hidden at that moment.
                    Sequence sequenceLevel0_LockedToUnlocked_LockAnimation = DOTween.Sequence();
                    sequenceLevel0_LockedToUnlocked_LockAnimation.AppendInterval(0.5f)
                        .Append(uiLockedBody.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.25f))
                        .Append(uiLockedBody.transform.DOScale(new Vector3(0.5f, 0.5f, 1f), 0.25f))
                        .OnComplete(() => { uiLockedBody.SetActive(false); });


                    // Starts at 1.0 s, the moment the lock body is hidden, so the two bodies never
                    // show together. The unlocked body appears at scale 0.5, overshoots to 1.6 by
                    // 1.3 s, dips to 0.85 by 1.5 s and settles at 1 by 1.65 s.
                    Sequence sequenceLevel0_LockedToUnlocked_UnlockedAnimation = DOTween.Sequence();
                    sequenceLevel0_LockedToUnlocked_UnlockedAnimation.AppendInterval(1f)
                        .AppendCallback(() =>
                        {
                            uiUnlockedBody.SetActive(true);
                            uiUnlockedBody.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        })
                        .Append(uiUnlockedBody.transform.DOScale(new Vector3(1.6f, 1.6f, 1f), 0.3f))
                        .Append(uiUnlockedBody.transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.2f))
                        .Append(uiUnlockedBody.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f));


                    // The fade-out keeps the current RGB and only drops alpha to 0. The fade-in
                    // returns to the color captured here, as it was when Setup was called.
                    Color uiLevelNumberTextStartColor = uiLevelNumberText.color;
                    Color uiLevelNumberTextEndColor = new Color(uiLevelNumberTextStartColor.r, uiLevelNumberTextStartColor.g, uiLevelNumberTextStartColor.b, 0);

                    Sequence sequenceLevel0_LockedToUnlocked_LevelNumberTextAnimation = DOTween.Sequence();
                    // The text fades out from 0.4 s to 0.5 s while the body swap runs, then fades
                    // back in from 1.65 s to 1.75 s, right after the new body settles.
                    sequenceLevel0_LockedToUnlocked_LevelNumberTextAnimation.AppendInterval(0.4f)
                        .Append(uiLevelNumberText.DOColor(uiLevelNumberTextEndColor, 0.1f))
                        .AppendInterval(1.15f)
                        .Append(uiLevelNumberText.DOColor(uiLevelNumberTextStartColor, 0.1f));
                }
                else
                {
                    Debug.LogError("Unexpected target status: " + targetStatus.ToString());
                }
            }
            else if (initialStatus == LevelStatus.Unlocked)
            {
                uiUnlockedBody.SetActive(true);

                // An unlocked level that stays unlocked gets an endless pulse. The circle scales
                // from 1 to 1.4 and back over 0.75 s each way, a 1.5 s cycle.
                if (targetStatus == initialStatus)
                {
                    // Killing the earlier pulse keeps repeated Setup calls from stacking loops on
                    // the same circle. Resetting the scale to 1 makes the new loop start from rest
                    // rather than from mid-pulse.
                    if (unlockedLoopSequence != null)
                    {
                        unlockedLoopSequence.Kill();
                    }
                    uiUnlockedCircle.transform.localScale = Vector3.one;
                    Sequence sequenceLevel0_Unlocked_LoopAnimation = DOTween.Sequence();
                    unlockedLoopSequence = sequenceLevel0_Unlocked_LoopAnimation;
                    sequenceLevel0_Unlocked_LoopAnimation
                        .Append(uiUnlockedCircle.transform.DOScale(new Vector3(1.4f, 1.4f, 1f), 0.75f))
                        .Append(uiUnlockedCircle.transform.DOScale(Vector3.one, 0.75f))
                        .SetLoops(-1);
                }
                else if (targetStatus == LevelStatus.Complete)
                {
                    // Uses the same timeline as the locked-to-unlocked swap with a smaller 1.25
                    // peak. The unlocked body is hidden at 1.0 s, when the complete body appears
                    // and runs 1.3, then 0.85, then 1 by 1.65 s.
                    Sequence sequenceLevel0_UnlockedToComplete_UnlockedAnimation = DOTween.Sequence();
                    sequenceLevel0_UnlockedToComplete_UnlockedAnimation.AppendInterval(0.5f)
                        .Append(uiUnlockedBody.transform.DOScale(new Vector3(1.25f, 1.25f, 1f), 0.25f))
                        .Append(uiUnlockedBody.transform.DOScale(new Vector3(0.5f, 0.5f, 1f), 0.25f))
                        .OnComplete(() => { uiUnlockedBody.SetActive(false); });


                    Sequence sequenceLevel0_UnlockedToComplete_CompleteAnimation = DOTween.Sequence();
                    sequenceLevel0_UnlockedToComplete_CompleteAnimation.AppendInterval(1f)
                        .AppendCallback(() =>
                        {
                            uiCompleteBody.SetActive(true);
                            uiCompleteBody.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        })
                        .Append(uiCompleteBody.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.3f))
                        .Append(uiCompleteBody.transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.2f))
                        .Append(uiCompleteBody.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f));


                    Color uiLevelNumberTextStartColor = uiLevelNumberText.color;
                    Color uiLevelNumberTextEndColor = new Color(uiLevelNumberTextStartColor.r, uiLevelNumberTextStartColor.g, uiLevelNumberTextStartColor.b, 0);

                    Sequence sequenceLevel0_UnlockedToComplete_LevelNumberTextAnimation = DOTween.Sequence();
                    sequenceLevel0_UnlockedToComplete_LevelNumberTextAnimation.AppendInterval(0.4f)
                        .Append(uiLevelNumberText.DOColor(uiLevelNumberTextEndColor, 0.1f))
                        .AppendInterval(1.15f)
                        .Append(uiLevelNumberText.DOColor(uiLevelNumberTextStartColor, 0.1f));
                }
                else
                {
                    Debug.LogError("Unexpected target status: " + targetStatus.ToString());
                }
            }
            else if (initialStatus == LevelStatus.Complete)
            {
                uiCompleteBody.SetActive(true);

                // A complete level only shows its complete body; any other target is logged and
                // nothing animates.
                if (targetStatus != initialStatus)
                {
                    Debug.LogError("Complete state is supposed to be FINAL state, but target state is different: " + targetStatus.ToString());
                }
            }
            else
            {
                Debug.LogError("Unknown state: " + initialStatus.ToString());
            }


            // Star slots appear only when the level is or becomes complete; locked and unlocked
            // markers show no stars at all.
            if (initialStatus == LevelStatus.Complete || targetStatus == LevelStatus.Complete)
            {
                uiLeftStarRoot.SetActive(true);
                uiCenterStarRoot.SetActive(true);
                uiRightStarRoot.SetActive(true);

                bool leftStarFull = false;
                bool centerStarFull = false;
                bool rightStarFull = false;

                // When the level is just becoming complete, stars wait 1.75 s, until the body swap
                // and the text fade-in are over. An already complete level has no swap, so its
                // stars start after 0.5 s.
                float animationTimeOffset = 1.75f;
                if (initialStatus == LevelStatus.Complete)
                {
                    animationTimeOffset = 0.5f;
                }

                // Stars the level already had are switched on at full size with no animation. The
                // flags mark only the stars gained between initialProgression and
                // targetProgression; for example, OneStar to ThreeStars shows the left star at
                // once and animates the center and right stars.
                if (initialProgression == LevelProgression.ZeroStars)
                {
                    if (targetProgression == LevelProgression.ZeroStars)
                    {
                        // Nothing. No change in stars.
                    }
                    else if (targetProgression == LevelProgression.OneStar)
                    {
                        leftStarFull = true;
                    }
                    else if (targetProgression == LevelProgression.TwoStars)
                    {
                        leftStarFull = true;
                        centerStarFull = true;
                    }
                    else if (targetProgression == LevelProgression.ThreeStars)
                    {
                        leftStarFull = true;
                        centerStarFull = true;
                        rightStarFull = true;
                    }
                    else
                    {
                        Debug.LogError("Unexpected target progression: " + targetProgression.ToString());
                    }
                }
                else if (initialProgression == LevelProgression.OneStar)
                {
                    uiLeftStarFull.SetActive(true);

                    if (targetProgression == LevelProgression.OneStar)
                    {
                        // Nothing. No change in stars.
                    }
                    else if (targetProgression == LevelProgression.TwoStars)
                    {
                        centerStarFull = true;
                    }
                    else if (targetProgression == LevelProgression.ThreeStars)
                    {
                        centerStarFull = true;
                        rightStarFull = true;
                    }
                    else
                    {
                        Debug.LogError("Unexpected target progression: " + targetProgression.ToString());
                    }
                }
                else if (initialProgression == LevelProgression.TwoStars)
                {
                    uiLeftStarFull.SetActive(true);
                    uiCenterStarFull.SetActive(true);

                    if (targetProgression == LevelProgression.ThreeStars)
                    {
                        rightStarFull = true;
                    }
                    else
                    {
                        Debug.LogError("Unexpected target progression: " + targetProgression.ToString());
                    }
                }
                else if (initialProgression == LevelProgression.ThreeStars)
                {
                    uiLeftStarFull.SetActive(true);
                    uiCenterStarFull.SetActive(true);
                    uiRightStarFull.SetActive(true);

                    if (targetProgression != initialProgression)
                    {
                        Debug.LogError("Three stars progression is supposed to be FINAL progression, but a target progression is different: " + targetProgression.ToString());
                    }
                }
                else
                {
                    Debug.LogError("Unknown level progression: " + initialProgression.ToString());
                }


                // Each new star starts at scale 0, balloons to 6 over 0.55 s, then shrinks to 1
                // over 0.2 s. With the 1.75 s offset, the left star finishes at 2.5 s.
                if (leftStarFull)
                {
                    uiLeftStarFull.SetActive(true);
                    uiLeftStarFull.transform.localScale = new Vector3(0f, 0f, 1f);
                    Sequence sequenceLevel0_LeftStarFull = DOTween.Sequence();
                    sequenceLevel0_LeftStarFull.AppendInterval(animationTimeOffset)
                        .Append(uiLeftStarFull.transform.DOScale(new Vector3(6f, 6f, 1f), 0.55f))
                        .Append(uiLeftStarFull.transform.DOScale(Vector3.one, 0.2f));
                }
                // The center and right stars start 0.1 s and 0.2 s after the left one, so they pop
                // in one after another from left to right.
                if (centerStarFull)
                {
                    uiCenterStarFull.SetActive(true);
                    uiCenterStarFull.transform.localScale = new Vector3(0f, 0f, 1f);
                    Sequence sequenceLevel0_CenterStarFull = DOTween.Sequence();
                    sequenceLevel0_CenterStarFull
                        .AppendInterval(animationTimeOffset + 0.1f)
                        .Append(uiCenterStarFull.transform.DOScale(new Vector3(6f, 6f, 1f), 0.55f))
                        .Append(uiCenterStarFull.transform.DOScale(Vector3.one, 0.2f));
                }
                if (rightStarFull)
                {
                    uiRightStarFull.SetActive(true);
                    uiRightStarFull.transform.localScale = new Vector3(0f, 0f, 1f);
                    Sequence sequenceLevel0_RightStarFull = DOTween.Sequence();
                    sequenceLevel0_RightStarFull
                        .AppendInterval(animationTimeOffset + 0.2f)
                        .Append(uiRightStarFull.transform.DOScale(new Vector3(6f, 6f, 1f), 0.55f))
                        .Append(uiRightStarFull.transform.DOScale(Vector3.one, 0.2f));
                }
            }
        }

        private void Awake()
        {

        }

        /// <summary>
        /// The pulse loops forever, so it has to be killed here or it would keep tweening the
        /// circle's transform after this object is gone.
        /// </summary>
        private void OnDestroy()
        {
            if (unlockedLoopSequence != null)
            {
                unlockedLoopSequence.Kill();
                unlockedLoopSequence = null;
            }
        }

        /// <summary>
        /// OnClick.Invoke binds the event instance present at enable time. The same method group is
        /// used in OnDisable, and delegates with the same target and method compare equal, so
        /// RemoveListener there detaches exactly these listeners.
        /// </summary>
        private void OnEnable()
        {
            if (uiUnlockedButton)
            {
                uiUnlockedButton.onClick.AddListener(OnClick.Invoke);
            }

            if (uiCompleteButton)
            {
                uiCompleteButton.onClick.AddListener(OnClick.Invoke);
            }
        }

        /// <summary>
        /// Removing the listeners on disable keeps each enable from adding a second forwarding call
        /// per button.
        /// </summary>
        private void OnDisable()
        {
            if (uiUnlockedButton)
            {
                uiUnlockedButton.onClick.RemoveListener(OnClick.Invoke);
            }

            if (uiCompleteButton)
            {
                uiCompleteButton.onClick.RemoveListener(OnClick.Invoke);
            }
        }
    }
}
