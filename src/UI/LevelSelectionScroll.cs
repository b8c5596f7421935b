/*
 * Turns a ScrollRect into a card carousel that settles on one card at a time. The scene calls
 * AddCard for each card, which records that card's snap position, and then calls SetupScroll once.
 * SetupScroll jumps to card 0, and one frame later enables Update and makes the group visible.
 * After that, arrows, drags and flicks change the current card index. Update eases the content
 * toward that card's position, scales the nearby cards by their distance and clamps overscroll.
 * The arrows' interactable state follows the index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Selrolor.WelnoNex.UI
{
    public class LevelSelectionScroll : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private LevelSelectionArrow previousCardArrow;
        [SerializeField] private LevelSelectionArrow nextCardArrow;

        // Components
        private List<LevelSelectionCard> cards = new List<LevelSelectionCard>();
        /// <summary>
        /// Snap x values for content.anchoredPosition, one per card in insertion order. They are
        /// negative because the content moves left to reveal later cards.
        /// </summary>
        private List<float> cardPositions = new List<float>();
        private CanvasGroup canvasGroup;
        private ScrollRect scrollRect;
        private RectTransform content;

        // In-game variables
        private float cardWidth;
        private float spaceBetweenCards;
        private int cardAmount;
        private int currentCard;

        /// <summary>
        /// Stays false until one frame after SetupScroll, so Update does nothing until the first
        /// card has been placed.
        /// </summary>
        private bool setup;
        private bool dragging;
        private bool lerping;
        private Vector2 lerpTarget;

        // Settings
        private const float LERP_SPEED = 6f;
        private const float MIN_SPEED_TO_CHANGE_MAP = 200;
        private const float STOP_LERP_DISTANCE = 0.1f;
        private const float MIN_ZOOM_SCALE = 0.9f;

        private float startDragPosition;
        private float endDragPosition;
        private float dragDistance;
        #region Init
        private void Awake()
        {
            // Listeners
            previousCardArrow.OnClick += SelectPreviousCard;
            nextCardArrow.OnClick += SelectNextCard;
            // Update Arrows
            previousCardArrow.SetInteractable(false);
            nextCardArrow.SetInteractable(false);
            canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup)
            {
                canvasGroup.alpha = 0f;
            }

            scrollRect = GetComponent<ScrollRect>();
            if (scrollRect)
            {
                content = scrollRect.content;
                foreach (Transform child in content)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        private void Update()
        {
            if (!setup)
                return;

            if (lerping)
            {
                // A fixed factor per frame covers a share of the remaining gap. At 60 fps, 6 ×
                // 1/60 = 0.1, so the content moves 10% closer each frame. Because it never exactly
                // arrives, the check below snaps it once it is within 0.1.
                content.anchoredPosition = Vector2.Lerp(content.anchoredPosition, lerpTarget, LERP_SPEED * Time.deltaTime);
                // End lerp when at target position
                if (Mathf.Abs(content.anchoredPosition.x - lerpTarget.x) < STOP_LERP_DISTANCE)
                {
                    lerping = false;
                    content.anchoredPosition = lerpTarget;
                }
            }
            if ((dragging || lerping))
            {
                // Zoom title
                int from = (currentCard - 1) < 0 ? 0 : currentCard - 1;
                int to = (currentCard + 1) >= cards.Count ? cards.Count - 1 : currentCard + 1;
                for (int i = from; i <= to; i++)
                {
                    float distance;
                    distance = Mathf.Abs(content.anchoredPosition.x - cardPositions[i]);
                    // Clamp distance
                    if (distance > spaceBetweenCards)
                        distance = spaceBetweenCards;
                    // Normalize distance
                    distance /= spaceBetweenCards;
                    // Step size
                    distance = 1 - (distance - distance * MIN_ZOOM_SCALE);
                    // Set Scale
                    cards[i].transform.localScale = new Vector3(distance, distance, 1);
                }
                // Prevent Overscroll
                if (content.anchoredPosition.x < -content.sizeDelta.x)
                {
                    // Content may not pass x = 0 on one side or minus its own width on the other.
                    // Velocity is zeroed so inertia does not keep pushing it out.
                    content.anchoredPosition = new Vector2(-content.sizeDelta.x, 0);
                    scrollRect.velocity = Vector2.zero;
                }
                if (content.anchoredPosition.x > 0)
                {
                    content.anchoredPosition = Vector2.zero;
                    scrollRect.velocity = Vector2.zero;
                }
            }
        }
        // called from scene, when it loads
        public void AddCard(LevelSelectionCard card)
        {
            // Get Height and Spacing for looping setup
            if (cards.Count == 0)
            {
                // Width and spacing come from the first card only, so every later position uses
                // the first card's minWidth plus the layout group's spacing.
                cardWidth = card.GetComponent<LayoutElement>().minWidth;
                spaceBetweenCards = cardWidth + content.GetComponent<HorizontalLayoutGroup>().spacing;
            }
            // Parent card to scroll
            card.transform.SetParent(content);
            // Set Size cause layout isn't updated yet
            card.transform.localScale = new Vector3(MIN_ZOOM_SCALE, MIN_ZOOM_SCALE, 1f);

            // Add card to manager
            cards.Add(card);
            // Card n sits at -(cardWidth/2) - n·spacing. With minWidth 400 and spacing 100 (step
            // 500), card 0 is at -200, card 1 at -700 and card 2 at -1200.
            cardPositions.Add(-(cardWidth * 0.5f) - (spaceBetweenCards * cardAmount));
            // Add value to count for next adition and for looping
            cardAmount++;
        }
        #endregion
        #region High Level Functions
        // Set initial positions and variables
        public void SetupScroll()
        {
            // With no cards, setup never runs, so the group stays invisible and Update
            // does nothing.
            if (cardPositions.Count > 0)
            {
                // SetCurrentCard first unfocuses cards[currentCard], which is index 0 here, so
                // this needs at least one card; the check above guarantees that.
                SetCurrentCard(0);
                SelectCurrentCard(true);
                StartCoroutine(WaitForUpdatedScroll());
            }
        }
        private IEnumerator WaitForUpdatedScroll()
        {
            // Waits one frame before enabling Update and showing the group.
            yield return null;
            setup = true;
            if (canvasGroup)
            {
                canvasGroup.alpha = 1f;
            }
        }
        private void SetCurrentCard(int number)
        {
            // Unfocuses the old card before the index changes; only SelectCurrentCard focuses the
            // new one.
            cards[currentCard].OnScrollFocus(false);
            // Steps past either end stay on the first or last card. With 3 cards, 3 becomes 2 and
            // -1 becomes 0.
            currentCard = Mathf.Clamp(number, 0, cards.Count - 1);
            UpdateArrows();
        }
        // Use to Slow scroll to current Card
        private void SelectCurrentCard(bool instantly = false)
        {
            if (instantly)
            {
                // Jumps straight to the snap position and gives the card full scale, with no lerp.
                content.anchoredPosition = new Vector2(cardPositions[currentCard], 0);
                cards[currentCard].transform.localScale = Vector3.one;
            }
            else // Move to map slowly
            {
                lerping = true;
                lerpTarget = new Vector2(cardPositions[currentCard], 0);
            }
            cards[currentCard].OnScrollFocus(true);
        }
        #endregion
        #region Arrows
        private void UpdateArrows()
        {
            previousCardArrow.SetInteractable(currentCard > 0);
            // cardPositions.Count equals cards.Count, because AddCard appends to both lists.
            nextCardArrow.SetInteractable(currentCard < cardPositions.Count - 1);
        }
        private void SelectNextCard()
        {
            MasterAudioHelper.PlayButtonSound();
            SetCurrentCard(currentCard + 1);
            SelectCurrentCard();
        }
        private void SelectPreviousCard()
        {
            MasterAudioHelper.PlayButtonSound();
            SetCurrentCard(currentCard - 1);
            SelectCurrentCard();
        }
        private void FlipCardsBack()
        {
            for (int i = 0; i < cards.Count; i++)
            {
                cards[i].FlipBack();
            }
        }
        #endregion
        #region Drag Interface

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Stopping the lerp here lets the user grab the content mid-animation without it being
            // pulled back.
            startDragPosition = content.anchoredPosition.x;
            lerping = false;
            dragging = true;
            // Start with Inertia
            scrollRect.inertia = true;
            // Clean card states
            FlipCardsBack();
        }

        // called when dragging is done
        public void OnEndDrag(PointerEventData eventData)
        {
            endDragPosition = content.anchoredPosition.x;
            // Positive when the content moved left, toward later cards, since snap positions
            // decrease with index.
            dragDistance = startDragPosition - endDragPosition;
            dragging = false;
            // Drag has ended, Disable inertia so scroll stops 
            scrollRect.inertia = false;
            
            // Unable to swipe more than one map
            if (Mathf.Abs(dragDistance) < cardWidth * 0.5f)
            {
                // Change only if swiped
                if (Mathf.Abs(scrollRect.velocity.x) > MIN_SPEED_TO_CHANGE_MAP)
                {
                    // A short, fast flick moves one card in the drag direction. For example, a
                    // 150-unit drag with 400-wide cards at a velocity of 250 advances one card.
                    // Longer drags keep the card OnDrag last picked as nearest.
                    int next = currentCard + (Mathf.Sign(dragDistance) > 0 ? 1 : -1);
                    SetCurrentCard(next);
                }
            }
            // Show where the dragging has stopped 
            SelectCurrentCard();
        }

        // called when dragging is in progress
        public void OnDrag(PointerEventData eventData)
        {
            // On every drag event this makes the card whose snap position is nearest the content's
            // x current. That unfocuses the previous card and updates the arrows as the drag
            // passes over cards.
            float closest = float.PositiveInfinity;
            int next = 0;

            for (int i = 0; i < cardPositions.Count; i++)
            {
                float distance = Mathf.Abs(content.anchoredPosition.x - cardPositions[i]);
                if (distance < closest)
                {
                    closest = distance;
                    next = i;
                }
            }
            SetCurrentCard(next);
        }
        #endregion
    }
}
