/*
 * Runs a drop-the-ball prize board. The player drags a ball onto a first-row slot, a random
 * precomputed path carries it row by row to a prize column, a token is spent and the reward for
 * that column appears in a popup. Start picks the reward provider, resolves normal or premium mode
 * through ReinitializeScreen, then builds every path from each starting slot. graphRows and
 * rowDefinitions are read by the same row index, and the last row's elements are the prize
 * columns. Purchase events re-run ReinitializeScreen so token counts and skins refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.Minigames
{
    public class RacketMinigameController : MonoBehaviour
    {
        /// <summary>
        /// Set to true in Start and read through the static accessor. Nothing shown here sets it
        /// back, so after the first open it stays true for the rest of the running process.
        /// </summary>
        private static bool didOpenRacketMinigameInThisSession = false;

        [SerializeField] RacketMinigameElement elementPrefab;
        [SerializeField] float firstRowY;
        [SerializeField] float rowHeight;
        [SerializeField] float firstColumnX;
        [SerializeField] float columnWidth;

        /// <summary>
        /// Board rows from top to bottom. Row 0 holds the drop slots the player aims at, and the
        /// last row holds one element per prize column; that element's index is the column passed
        /// to the reward provider.
        /// </summary>
        [SerializeField]
        private List<RowData> graphRows;

        [Serializable]
        private struct RowData
        {
            public int RowIndex;
            public List<RacketMinigameElement> graphElements;
            public string prizeID;

            public RowData(int rowIndex)
            {
                this.RowIndex = rowIndex;
                graphElements = new List<RacketMinigameElement>();
                this.prizeID = string.Empty;
            }
        }

        [SerializeField] private RacketMinigameBall ball;

        public enum RowType { FirstRow, MiddleRow, PreLastRow, LastRow };

        /// <summary>
        /// Per-row settings read by the same index as graphRows. CreateAllPaths stops at the row
        /// typed LastRow, and the ball falls into that row instead of bouncing.
        /// </summary>
        [SerializeField]
        private List<RowDefinition> rowDefinitions = new List<RowDefinition>();

        [Serializable]
        private struct RowDefinition
        {
            public int numberOfElements;
            public int offsetFromPreviousRow;
            public RowType type;
        }

        /// <summary>
        /// One entry per first-row slot, filled by BuildPaths. Each entry groups every path from
        /// that slot by the last-row column it ends in.
        /// </summary>
        private RacketMinigamePathMapping[] pathMappings;

        [SerializeField] private Transform rowsParentTransform;

        [SerializeField] private GameObject dragPanel;
        [SerializeField] private GameObject dragPanelSingleBall;
        [SerializeField] private GameObject dragPanelMultiBall;

        [SerializeField] private TextMeshProUGUI dragPanelMultiBallText;
        [SerializeField] private GameObject dropPanel;
        [SerializeField] private Image dragPanelBall;
        [SerializeField] private Sprite activeBall;
        [SerializeField] private Sprite inactiveBall;

        [SerializeField] private RacketMinigameCamera minigameCamera;

        [SerializeField] private Button buyMoreButton;

        [SerializeField] private Text priceLabel;

        [SerializeField] private TextMeshProUGUI normalDescription;
        [SerializeField] private TextMeshProUGUI premiumDescription;

        private RacketMinigameRewardProvider rewardProvider;

        private enum MinigameState { normal, premium }
        /// <summary>
        /// Starts as normal. ReinitializeScreen switches it to premium once no normal token is
        /// left, and nothing shown switches it back.
        /// </summary>
        private MinigameState currentState;

        [SerializeField] private RacketMinigameSkin normalSkin;
        [SerializeField] private RacketMinigameSkin premiumSkin;

        [SerializeField] private SpriteRenderer racketSpriteLeft;
        [SerializeField] private SpriteRenderer racketSpriteRight;
        [SerializeField] private SpriteRenderer backgroundSprite;
        [SerializeField] private SpriteRenderer gridSprite;

        /// <summary>
        /// PlayerPrefs key counting successful drops; the count decides whether the drop hint panel
        /// still shows.
        /// </summary>
        private const string RACKET_MINIGAME_SUCCESSFULLDROP_COUNT = "RACKET_MINIGAME_SUCCESSFULLDROP_COUNT";

        /// <summary>
        /// Ball world position captured when a drag starts, so ShowDragPanelAgain can put the ball
        /// back. Before the first drag it is Vector3.zero.
        /// </summary>
        private Vector3 ballInitialPosition;

        /// <summary>
        /// Subtracted from each target element's y so the ball settles slightly below the element's
        /// own position.
        /// </summary>
        [SerializeField] private float BounceAdjustPositionY = 0.1f;

        private RacketMinigameTokensProvider tokensProvider = new RacketMinigameTokensProvider();
        /// <summary>
        /// rewardProvider is set first because ReinitializeScreen reads the prize labels from it.
        /// Without a UserDataManager a static provider is used, so the board still gets rewards.
        /// </summary>
        private void Start()
        {
            didOpenRacketMinigameInThisSession = true;
            if (UserDataManager.Instance != null)
            {
                rewardProvider = UserDataManager.Instance.ResourcesManager.RacketMinigameRewards;
            }
            else
            {
                rewardProvider = RacketMinigameRewardProvider.GetStaticProvider();
            }

            if (BackButtonManager.Instance != null)
            {
                BackButtonManager.Instance.SetBaseBackAction(WelnoNexSceneManager.LoadPreviousScene);
            }

            buyMoreButton.onClick.AddListener(() => { tokensProvider.BuyTokens(); });

            if (UserDataManager.Instance != null)
            {
                // Any exception from the price lookup is only logged, and the label keeps its
                // current text, so the rest of Start still runs.
                try
                {
                    Product premiumProduct = UserDataManager.Instance.InAppPurchaseManager.GetProductWithID(RacketMinigameTokensProvider.RACKET_MINIGAME_PREMIUM_IAP);
                    if (premiumProduct != null)
                    {
                        priceLabel.text = premiumProduct.metadata.localizedPriceString;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            ReinitializeScreen();

            if (UserDataManager.Instance != null)
            {
                // These handlers are removed in OnDestroy, so purchases that finish after this
                // object is destroyed don't reach it.
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased += PurchasedItem;
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed += PurchasedItemFailed;
            }

            BuildPaths();

            // just for debugging
            PathsTest();
        }
        
        private void OnDestroy()
        {
            buyMoreButton.onClick.RemoveAllListeners();
            if (UserDataManager.Instance != null)
            {
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchased -= PurchasedItem;
                UserDataManager.Instance.InAppPurchaseManager.OnItemPurchaseFailed -= PurchasedItemFailed;
            }
        }

        public static bool DidOpenRacketMnigameInThisSession()
        {
            return didOpenRacketMinigameInThisSession;
        }

        /// <summary>
        /// Grants every item in the purchased package locally, closes the loading popup and
        /// rebuilds the screen so the new token count shows.
        /// </summary>
        private void PurchasedItem(IAPPackage package)
        {
            foreach (AddedValue reward in package.Content.AddedValue)
            {
                UserDataManager.Instance.InventoryManager.AddLocalItem(reward.ItemLabel, reward.Quantity);
            }

            PopupManager.Instance.HideLoadingPopup();

            ReinitializeScreen();
        }

        private void PurchasedItemFailed(string package)
        {
            PopupManager.Instance.HideLoadingPopup();
        }

        /// <summary>
        /// Chooses the mode and resets the board to idle. isPremium is true when no normal token is
        /// left or the state is already premium, so premium is sticky. For example, state normal
        /// with a normal token gives the normal skin; once that token is gone, the premium skin is
        /// applied and the state stays premium. The premium skin is applied only at the switch,
        /// while the normal skin is reapplied on every call in normal mode.
        /// </summary>
        private void ReinitializeScreen()
        {
            bool isPremium = !RacketMinigameTokensProvider.IsNormalTokenAvailable() || currentState == MinigameState.premium;

            if (isPremium && currentState != MinigameState.premium)
            {
                FlipToSkin(premiumSkin);
                currentState = MinigameState.premium;
            }
            else if (!isPremium)
            {
                FlipToSkin(normalSkin);
            }

            normalDescription.gameObject.SetActive(!isPremium);
            premiumDescription.gameObject.SetActive(isPremium);

            // Each last-row element i shows the provider's reward for column i in the current
            // mode, or hides its label when the provider has none for that column.
            for (int i = 0; i < graphRows[graphRows.Count - 1].graphElements.Count; ++i)
            {
                RacketMinigameElement element = graphRows[graphRows.Count - 1].graphElements[i];
                RacketMinigameRewardProvider.RacketMinigameReward reward;
                if (rewardProvider.TryGetRewardForColumn(i, out reward, isPremium))
                {
                    element.SetReward(reward);
                }
                else
                {
                    element.HideReward();
                }
            }

            bool hasPremiumToken = !isPremium || tokensProvider.IsPremiumTokenAvailable();

            buyMoreButton.gameObject.SetActive(true);
            dragPanel.SetActive(true);
            ball.gameObject.SetActive(false);
            minigameCamera.SetState(RacketMinigameCamera.CameraState.Idle, true);

            ShowDragPanelAgain();
        }

        /// <summary>
        /// Recolours the background and grid, passes the skin to every element on every row and
        /// uses the skin's background sprite for both rackets.
        /// </summary>
        public void FlipToSkin(RacketMinigameSkin skin)
        {
            backgroundSprite.color = skin.backgroundColor;
            gridSprite.color = skin.gridColor;
            for (int i = 0; i < graphRows.Count; ++i)
            {
                for (int j = 0; j < graphRows[i].graphElements.Count; ++j)
                {
                    graphRows[i].graphElements[j].SetSkin(skin);
                }
            }

            racketSpriteLeft.sprite = skin.backgroundSprite;
            racketSpriteRight.sprite = skin.backgroundSprite;
        }

        /// <summary>
        /// For each first-row slot, starts a path with only row 0 set to that slot's index.
        /// CreateAllPaths then lists every route to the last row into that slot's mapping, which is
        /// sized by the number of last-row columns.
        /// </summary>
        public void BuildPaths()
        {
            int maxRow = graphRows[graphRows.Count - 1].graphElements.Count;
            int index = 0;
            pathMappings = new RacketMinigamePathMapping[graphRows[0].graphElements.Count];
            foreach (RacketMinigameElement element in graphRows[0].graphElements)
            {
                pathMappings[index] = new RacketMinigamePathMapping(maxRow);

                var path = new RacketMinigamePath(graphRows.Count);
                path.SetPathElement(index, 0);

                CreateAllPaths(path, pathMappings[index]);

                ++index;
            }
        }


        /// <summary>
        /// For each starting slot j, counts the paths to every last-row column i and logs an error
        /// for any column that slot can't reach.
        /// </summary>
        public void PathsTest()
        {
            int maxRow = graphRows.Count;
            for (int j = 0; j < pathMappings.Length; j++)
            {
                RacketMinigamePathMapping m = pathMappings[j];
                string s = "Row " + j;

                for (int i = 0; i < graphRows[maxRow - 1].graphElements.Count; ++i)
                {
                    int l = m.GetNumberOfPathsTo(i);
                    if (l == 0)
                    {
                        Debug.LogErrorFormat("Slot on row {0} has 0 mappings to row {1}", j, i);
                    }

                    s += "," + l;
                }
            }
        }


        /// <summary>
        /// Walks PossibleNextRowChildren depth first. Each child column index is written into the
        /// path at the next row, and the walk recurses until the row defined as LastRow, where the
        /// finished path is stored under its final column. Example: for a slot with children {2,
        /// 3}, child 2 continues on the same path object with row 1 set to 2. Child 3 gets a copy,
        /// so the path already stored by the first branch isn't overwritten.
        /// </summary>
        private void CreateAllPaths(RacketMinigamePath path, RacketMinigamePathMapping pathMapping, int currentRow = 0)
        {
            if (rowDefinitions[currentRow].type == RowType.LastRow)
            {
                pathMapping.AddPathToTarget(path.GetColumnIndexAtRow(currentRow), path);
            }
            else
            {
                RacketMinigameElement currentElement = graphRows[currentRow].graphElements[path.GetColumnIndexAtRow(currentRow)];
                for (int i = 0; i < currentElement.PossibleNextRowChildren.Count; ++i)
                {
                    if (i != 0)
                    {
                        path = path.CreateCopy();
                    }

                    path.SetPathElement(currentElement.PossibleNextRowChildren[i], currentRow +1);
                    CreateAllPaths(path, pathMapping, currentRow + 1);
                }
            }
        }

        public void SimulateMovementAlongPath(RacketMinigamePath path)
        {
            StartCoroutine(MoveAlongPath_Coroutine(path));
        }

        /// <summary>
        /// Animates the ball from the path's row 0 element through each later row. It then spends
        /// one token for the current mode, waits for that to finish and shows the reward for the
        /// column the ball ended in. The back action and buy button are disabled for the run and
        /// restored at the end.
        /// </summary>
        private IEnumerator MoveAlongPath_Coroutine(RacketMinigamePath path)
        {
            int currentColumn = path.GetColumnIndexAtRow(0);

            ball.gameObject.SetActive(true);
            ball.GetComponent<SpriteRenderer>().DOFade(1.0f, 0.80f).Play();
            ball.transform.localPosition = graphRows[0].graphElements[currentColumn].transform.localPosition;

            if (BackButtonManager.Instance != null)
            {
                BackButtonManager.Instance.SetBaseBackAction(null);
            }
            buyMoreButton.gameObject.SetActive(false);
            RacketMinigameRewardProvider.RacketMinigameReward reward;
            for (int i = 1; i < graphRows.Count; ++i)
            {
                // The camera switches to its finishing state when the ball is four rows from the
                // bottom, e.g. at row 6 on a 10-row board.
                if (i == graphRows.Count - 4)
                {
                    minigameCamera.SetState(RacketMinigameCamera.CameraState.Finishing,false);
                }

                currentColumn = path.GetColumnIndexAtRow(i);

                Vector3 targetPosition = graphRows[i].graphElements[currentColumn].transform.localPosition;
                targetPosition.y -= BounceAdjustPositionY;

                // A move whose target x equals this controller's local x, or a move into the last
                // row, is a plain fall. Any other move plays the grid hit sound and bounces.
                if (targetPosition.x == this.transform.localPosition.x || rowDefinitions[i].type == RowType.LastRow)
                {
                    yield return ball.FallDownToPosition(targetPosition);
                }
                else
                {
                    MasterAudio.PlaySoundAndForget("RM_HitGrid");
                    yield return ball.BounceToPosition(targetPosition);
                }
            }

            ball.GetComponent<SpriteRenderer>().DOFade(0.40f, 0.80f).Play();

            MasterAudio.PlaySoundAndForget("RM_ReachPrize");
            
            if (currentState == MinigameState.normal)
            {
                tokensProvider.ConsumeNormalToken();
            }
            else
            {
                tokensProvider.ConsumePremiumToken();
            }

            yield return tokensProvider.WaitForEndOfConsumeOperation();

            // The reward is shown only if the consume operation reports success and the provider
            // has a reward for the final column; otherwise the board is just reset.
            if (tokensProvider.ConsumedTokenSuccessfully && rewardProvider.TryGetRewardForColumn(currentColumn, out reward, currentState == MinigameState.premium))
            {
                // Any reward key other than hard or soft currency is treated as a bag label. If no
                // bag has that label, an error is logged and the plain popup is used, so the
                // player stays on this screen.
                bool shouldRedirectToBag = reward.RewardKey != CurrencyHelper.HardCurrency
                                           && reward.RewardKey != CurrencyHelper.SoftCurrency;

                if (shouldRedirectToBag)
                {
                    GachaBagData bag = UserDataManager.Instance.ItemManager.GetBags().Find(obj => obj.Label == reward.RewardKey);
                    if (bag != null)
                    {
                        // Stored in the bag scene controller's static field before
                        // OnRewardCollected_OpenBag loads that scene.
                        GachaBagSceneController.Bag = bag;
                    }
                    else
                    {
                        Debug.LogErrorFormat("Bag not found! {0}", reward.RewardKey);
                        shouldRedirectToBag = false;
                    }
                }

                if (shouldRedirectToBag)
                {
                    PopupManager.Instance.ShowCollectRewardPopup(reward.Reward,
                                                ScriptLocalization.Get("RACKET_MINIGAME_REWARD_MSG"),
                                                CollectRewardType.LocalAndBelvinia,
                                                PopupManager.PopupPriority.High,
                                                OnRewardCollected_OpenBag);
                }
                else
                {
                    PopupManager.Instance.ShowCollectRewardPopup(reward.Reward,
                                                ScriptLocalization.Get("RACKET_MINIGAME_REWARD_MSG"),
                                                CollectRewardType.LocalAndBelvinia,
                                                PopupManager.PopupPriority.High,
                                                OnRewardCollected);
                }
            }
            else
            {
                //poor player finished the game but has no reward
                ReinitializeScreen();
            }


            // Runs as soon as the popup has been requested, without waiting for the collect
            // callback.
            buyMoreButton.gameObject.SetActive(true);
            if (BackButtonManager.Instance != null)
            {
                BackButtonManager.Instance.SetBaseBackAction(WelnoNexSceneManager.LoadPreviousScene);
            }
        }

        private void OnRewardCollected()
        {
            ReinitializeScreen();
        }

        private void OnRewardCollected_OpenBag()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameGachaBagScene);
        }

        /// <summary>
        /// Starts a drag only when a token for the current mode exists. In premium mode with no
        /// tokens it opens the purchase flow instead; in normal mode without a normal token it does
        /// nothing.
        /// </summary>
        public void OnBallDragStarted()
        {
            if ((currentState == MinigameState.normal
                    && RacketMinigameTokensProvider.IsNormalTokenAvailable())
                || (currentState == MinigameState.premium
                        && tokensProvider.IsPremiumTokenAvailable()))
            {
                StartCoroutine(BallDrag_Coroutine());
            }
            else if (currentState == MinigameState.premium)
            {
                tokensProvider.BuyTokens();
            }
        }

        /// <summary>
        /// Reads the first touch, converts it through the main camera and sets z to 0 so it can be
        /// tested against 2D colliders.
        /// </summary>
        internal static Vector3 GetTouchWorldSpacePosition()
        {
            var touchPositionScreen = Input.GetTouch(0).position;
            Vector3 touchPositionWorld = UnityEngine.Camera.main.ScreenToWorldPoint(touchPositionScreen);
            touchPositionWorld.z = 0f;

            return touchPositionWorld;
        }

        /// <summary>
        /// Returns the ball to its drag start position and shows the drag panel variant for the
        /// mode. Normal mode always shows a single active ball. Premium shows an inactive single
        /// ball with no tokens, "xN" for more than one token (3 tokens give "x3") and an active
        /// single ball for exactly one.
        /// </summary>
        internal void ShowDragPanelAgain()
        {
            ball.transform.position = ballInitialPosition;
            dragPanel.SetActive(true);

            if (currentState == MinigameState.normal)
            {
                dragPanelSingleBall.SetActive(true);
                dragPanelMultiBall.SetActive(false);
                dragPanelBall.sprite = activeBall;
            }
            else if (!tokensProvider.IsPremiumTokenAvailable())
            {
                dragPanelSingleBall.SetActive(true);
                dragPanelMultiBall.SetActive(false);
                dragPanelBall.sprite = inactiveBall;
            }
            else if (tokensProvider.NumberOfPremiumTokens()>1)
            {
                dragPanelSingleBall.SetActive(false);
                dragPanelMultiBall.SetActive(true);
                dragPanelMultiBallText.text = "x" + tokensProvider.NumberOfPremiumTokens();
                dragPanelBall.sprite = activeBall;
            }
            else
            {
                dragPanelSingleBall.SetActive(true);
                dragPanelMultiBall.SetActive(false);
                dragPanelBall.sprite = activeBall;
            }
        }

        /// <summary>
        /// PlayerPrefs.GetInt gives 0 for a missing key, so the drop hint shows for the first three
        /// successful drops (counts 0, 1 and 2).
        /// </summary>
        bool ShouldShowDropPanel()
        {
            int count = PlayerPrefs.GetInt(RACKET_MINIGAME_SUCCESSFULLDROP_COUNT);
            return count < 3;
        }

        private void IncrementSuccessfullDragCount()
        {
            int count = PlayerPrefs.GetInt(RACKET_MINIGAME_SUCCESSFULLDROP_COUNT);
            PlayerPrefs.SetInt(RACKET_MINIGAME_SUCCESSFULLDROP_COUNT, count + 1);
        }

        /// <summary>
        /// Follows the finger each frame and highlights the first-row slot under it, until no touch
        /// and no left mouse button remain. The loop yields before checking, so it runs at least
        /// one frame. On release the ball's position picks the slot, and if several colliders
        /// contain it, the highest index wins.
        /// </summary>
        private IEnumerator BallDrag_Coroutine()
        {
            bool isDragging = true;

            dragPanel.SetActive(false);
            dropPanel.SetActive(ShouldShowDropPanel());
            minigameCamera.SetState(RacketMinigameCamera.CameraState.DragZoom, true);
            ball.gameObject.SetActive(true);
            ball.GetComponent<SpriteRenderer>().color = Color.white;

            foreach(RacketMinigameElement startingElement in graphRows[0].graphElements)
            {
                startingElement.StartArrowBlinkin();
            }

            ballInitialPosition = ball.transform.position;

            do
            {
                Vector3 newPosition = GetTouchWorldSpacePosition();
                ball.transform.position = newPosition;

                foreach (RacketMinigameElement startingElement in graphRows[0].graphElements)
                {
                    startingElement.SetDragOverVisible(startingElement.IsPointInside(newPosition));
                }

                yield return null;

                isDragging = Input.touchCount > 0 || Input.GetMouseButton(0);
            } while (isDragging);

            Vector3 lastPostion = ball.transform.position;

            int targetElementIndex = -1;

            for(int i = 0; i < graphRows[0].graphElements.Count; ++i)
            {
                RacketMinigameElement startingElement = graphRows[0].graphElements[i];

                startingElement.SetDragOverVisible(false);

                if (startingElement.IsPointInside(lastPostion))
                {
                    targetElementIndex = i;
                }

                graphRows[0].graphElements[i].StopArrowBlinking();
            }

            dropPanel.SetActive(false);

            // A drop on a slot picks one path at random from all paths leaving that slot, each
            // equally likely, so columns reached by more paths are hit more often. A drop outside
            // every slot hides the ball and resets the screen without spending anything.
            if (targetElementIndex >= 0)
            {
                minigameCamera.SetState(RacketMinigameCamera.CameraState.Neutral, false);

                int randomColumnIndex = rewardProvider.GetRandomRewardColumnIndex(currentState == MinigameState.premium);
                var targetPath = pathMappings[targetElementIndex].GetRandomPath();
                SimulateMovementAlongPath(targetPath);
                IncrementSuccessfullDragCount();
            }
            else
            {
                ball.gameObject.SetActive(false);
                minigameCamera.SetState(RacketMinigameCamera.CameraState.Idle, false);
                ReinitializeScreen();
            }
        }
    }
}
