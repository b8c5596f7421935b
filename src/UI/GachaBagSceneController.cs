/*
 * Runs the bag-opening scene for the bag held in the static Bag field. It draws rewards from the
 * server, animates the bag, and reveals one card per tap of the bag button, then lays the rewards
 * out in a grid with follow-up buttons. A private BagState value decides what each tap does, while
 * DOTween delayed calls and card flip callbacks move it forward. Start either runs LoadBag or
 * shows the discount popup, whose purchase callback runs LoadBag in turn. Tutorial hints appear at
 * once for the first three opened bags; after that, Update shows them following a delay.
 */
#region Using Declarations

using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex.Data;
using Selrolor.WelnoNex.BelviniaServices;
using static Selrolor.WelnoNex.BelviniaServices.GachaManager;
using static Selrolor.WelnoNex.BelviniaServices.InventoryManager;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class GachaBagSceneController : MonoBehaviour
	{
		[SerializeField] private Transform      bagPosition              = null;
		[SerializeField] private Button         bagButton                = null;
		[SerializeField] private Transform      cardPrefab               = null;
		[SerializeField] private Transform      cardCanvas               = null;
		[SerializeField] private Transform      cardSpawnPosition        = null;
		[SerializeField] private Transform      cardFinalPosition        = null;
		[SerializeField] private InformationBarsController
		                                        informationBars = null;
		[SerializeField] private GachaDiscountButton
		                                        discountButton           = null;
		[SerializeField] private GachaOpenNextButton
		                                        openNextButton           = null;
		[SerializeField] private ParticleSystem starParticles            = null;
		[SerializeField] private ParticleSystem glowParticles            = null;
		[SerializeField] private CanvasGroup    remainingCounter         = null;
		[SerializeField] private TextMeshProUGUI
		                                        remainingCounterText     = null;
		[SerializeField] private Transform      cardGrid                 = null;
		[SerializeField] private Transform      customizationItem        = null;
		[SerializeField] private GameObject     openBagTutorial          = null;
		[SerializeField] private GameObject     showCardTutorial         = null;

		/// <summary>
		/// Static, so the value set before the scene loads is still there when Start, LoadBag and
		/// FinishBagOpening read it.
		/// </summary>
		public static GachaBagData Bag                        = null;
		public static bool         showPopup                  = false;
		/// <summary>
		/// Read and reset in FinishBagOpening, where it forces the go-to-customization popup even
		/// after the first bag was already opened.
		/// </summary>
		public static bool         GoToCustomizationInsteadOfBack
		                                                      = false;

		private const float      TIME_BETWEEN_CARDS = 0.1f;

		private Animator                                                     bagAnimator;
		private Transform                                                    bagTransform;
		private GachaCard                                                    currentCard;
		/// <summary>
		/// Filled only by a successful draw; CreateCard indexes it from the end and
		/// FinishBagOpening walks it from the start.
		/// </summary>
		private IList<GachaRewardTransaction.GachaReward>                    gachaRewards;
		/// <summary>
		/// Decremented before it is used as an index, so it also equals the index of the card on
		/// screen.
		/// </summary>
		private int                                                          remainingCards;
		private BagState                                                     bagState;

		/// <summary>
		/// While set, Update counts tutorialTimer down and then shows the hint that matches
		/// bagState.
		/// </summary>
		private bool   waitingForTutorial;
		private float  tutorialTimer;
		private const  string OPENED_BAGS           = "OpenedBags";
		private const  float  TIME_BEFORE_TUTORIAL  = 3f;
		
		private void Start()
		{
			// Unity calls OnEnable before Start, so the button listeners are already attached at
			// this point.
			discountButton.Init(Bag);
			openNextButton.Init(Bag);
			bagButton.gameObject.SetActive(false);

			remainingCounter.alpha = 0f;
			remainingCounter.gameObject.SetActive(true);
			
			SetOpenBagTutorialState(false);
			SetShowCardTutorialState(false);
			
			// On the popup path the back button leaves the scene, and no draw happens until
			// BoughtBag calls LoadBag; the flag is cleared so later loads draw directly.
			if (showPopup)
			{
				BackButtonManager.Instance.SetBaseBackAction(WelnoNexSceneManager.LoadPreviousScene);
				ShowDiscountPopup();
				showPopup = false;
			}
			else
			{
				LoadBag();
				informationBars.HideBottomBar(true);
			}
		}

		private void OnEnable()
		{
			// Inspector references may be missing, so each one is checked; the two custom buttons
			// drop all their listeners in their own OnDestroy.
			if (discountButton)
			{
				discountButton.AddButtonListener(ShowDiscountPopup);
			}

			if (openNextButton)
			{
				openNextButton.AddButtonListener(OpenNextOne);
			}

			if (bagButton)
			{
				bagButton.onClick.AddListener(OnBagButtonPressed);
			}
		}

		private void OnDisable()
		{
			if (bagButton)
			{
				bagButton.onClick.RemoveListener(OnBagButtonPressed);
			}
		}

		private void Update()
		{
			if (waitingForTutorial)
			{
				if (tutorialTimer > 0f)
				{
					tutorialTimer -= Time.deltaTime;
				}
				else
				{
					// If bagState is Idle when the time runs out, neither hint shows, but the flag
					// is still cleared, so the wait is not retried.
					if (bagState == BagState.WaitingToOpen)
					{
						SetOpenBagTutorialState(true);
					}
					else if (bagState == BagState.WaitingToShowCard)
					{
						SetShowCardTutorialState(true);
					}
					
					waitingForTutorial = false;
				}
			}
		}

		public void StartShowingCards()
		{
			// Runs one second after OpenBag and relies on gachaRewards already being set by
			// DrawGachaOperation.
			remainingCards = gachaRewards.Count;

			remainingCounter.DOFade(1f, 0.5f);
			CreateCard();
		}

		private void DrawGacha()
		{
			StartCoroutine(DrawGachaOperation());
		}

		private IEnumerator DrawGachaOperation()
		{
			GachaConfig gachaConfig = new GachaConfig();

			string gacha = String.Empty;
			// The profile's isMale flag decides which of the bag's gacha pools the random label
			// comes from.
			if (UserDataManager.Instance.ProfileManager.UserProfile.isMale)
			{
				Bag.TryGetRandomMaleGacha(out gacha);
			}
			else
			{
				Bag.TryGetRandomFemaleGacha(out gacha);
			}
			if (UserDataManager.Instance.GachaManager.TryGetGachaWithLabel(gacha, out gachaConfig))
			{
				DrawGachaFlow drawGachaFlow = new DrawGachaFlow();
				// Sends the profile id, the gacha label and the first listed price; the yield
				// waits for the request to finish before Error is checked.
				yield return drawGachaFlow.DrawGacha(UserDataManager.Instance.ProfileManager.UserProfile.Id,
				                                     gachaConfig.Label,
				                                     gachaConfig.Content.Prices[0]);

				if (drawGachaFlow.Error == null)
				{
					// The local inventory mirrors the server: the opened bag is removed and each
					// reward added, and FinishBagOpening later depends on this through HasItem.
					UserDataManager.Instance.InventoryManager.RemoveLocalItem(Bag.Label);
					gachaRewards = drawGachaFlow.GachaRewardTransaction.Properties.Rewards;

                    foreach (GachaRewardTransaction.GachaReward reward in gachaRewards)
                    {
                        DownloadCustomizationTextureFlow downloadTextureFlow = new DownloadCustomizationTextureFlow();
                        // Texture downloads run as separate coroutines and are not awaited.
                        StartCoroutine(downloadTextureFlow.DownloadCustomizationTexture(reward.ItemLabel));

                        UserDataManager.Instance.InventoryManager.AddLocalItem(reward.ItemLabel, reward.Quantity);
                        // The flag is written only when no key exists, so an existing value for
                        // that item label stays unchanged.
                        if (!PlayerPrefs.HasKey(reward.ItemLabel))
                        {
                            PlayerPrefsExtras.SetBool(reward.ItemLabel, true);
                        }
                    }

                    // OpenedBags counts successful draws and is incremented before the tutorial
                    // check, so the first bag ever reads 1.
                    var openedBags = PlayerPrefs.GetInt(OPENED_BAGS, 0);
                    PlayerPrefs.SetInt(OPENED_BAGS, ++openedBags);
                    ConsiderShowingBagTutorial();

					PopupManager.Instance.HideLoadingPopup();
				}
				else
				{
					// Retry calls DrawGacha, which restarts the whole coroutine, including a new
					// random label pick.
					PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR,
					                                       drawGachaFlow.Error.Message,
					                                       ScriptLocalization.RETRY,
					                                       PopupManager.PopupPriority.High,
					                                       DrawGacha);
				}
			}
			else
			{
				Debug.LogErrorFormat("Gacha with name {0} doesn't exist", gacha);
				// An unknown label leaves the scene instead of offering a retry.
				WelnoNexSceneManager.LoadPreviousScene();
			}
		}

		private void ConsiderShowingBagTutorial()
		{
			var openedBags = PlayerPrefs.GetInt(OPENED_BAGS, 0);
			// With the counter at 1 to 3 the hint shows at once. From the fourth bag on, it waits
			// TIME_BEFORE_TUTORIAL seconds, and Update shows it only if bagState still matches at
			// that moment.
			if (openedBags <= 3)
			{
				SetOpenBagTutorialState(true);
			}
			else
			{
				waitingForTutorial = true;
				tutorialTimer = TIME_BEFORE_TUTORIAL;
			}
		}

		private void ConsiderShowingCardTutorial()
		{
			var openedBags = PlayerPrefs.GetInt(OPENED_BAGS, 0);
			if (openedBags <= 3)
			{
				SetShowCardTutorialState(true);
			}
			else
			{
				waitingForTutorial = true;
				tutorialTimer = TIME_BEFORE_TUTORIAL;
			}
		}

		private void LoadBag()
		{
			// Clears the reward grid left by an earlier opening, which remains when BoughtBag
			// reloads within the same scene.
			DestroyCustomizationItems();
			
			PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
			// The draw runs as a coroutine, so the bag below is spawned and its button enabled
			// while the request is still pending.
			DrawGacha();

			Transform bagPrefab = Bag.BagPrefab;
			if (bagPrefab != null)
			{
				InstantiateBag(bagPrefab);
			}
			else
			{
				Debug.LogError("No bag prefab with name: " + Bag.Content.Name);
			}
		}

		private void InstantiateBag(Transform bagPrefab)
		{
			bagState = BagState.WaitingToOpen;
			bagTransform = Instantiate(bagPrefab);
			bagTransform.SetParent(bagPosition, false);
			// Searched in children, so the Animator may sit anywhere under the prefab root.
			bagAnimator = bagTransform.GetComponentInChildren<Animator>();
			bagButton.gameObject.SetActive(true);
		}

		private void OnBagButtonPressed()
		{
			// A tap while Idle matches no branch, so input is ignored during the open animation
			// and card flights.
			if (bagState == BagState.WaitingToOpen)
			{
				OpenBag();
				SetOpenBagTutorialState(false);
			}
			else if (bagState == BagState.WaitingToShowCard)
			{
				CreateCard();
				SetShowCardTutorialState(false);
			}
			else if (bagState == BagState.WaitingToFinish)
			{
				FinishBagOpening();
			}
		}

		private void OpenBag()
		{
			bagState = BagState.Idle;

			MasterAudio.PlaySoundAndForget("OpenBag");

			bagAnimator.SetTrigger("Animate");
			// Only these three labels advance an achievement; any other label opens without one.
			switch (Bag.Label)
			{
				case "StandardBag":
					UserDataManager.Instance.AchievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.OpenStandardBag);
					break;
				case "PremiumBag":
					UserDataManager.Instance.AchievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.OpenPremiumBag);
					break;
				case "VIPBag":
					UserDataManager.Instance.AchievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.OpenVIPBag);
					break;
			}

			UserDataManager.Instance.ProfileManager.UserProfile.NotifyProfileUpdate();

			// Particles start 0.1 s after the trigger and the first card 1 s after it.
			DOVirtual.DelayedCall(TIME_BETWEEN_CARDS, StartParticles);
			DOVirtual.DelayedCall(1f, StartShowingCards);
		}

		private void UpdateRemainingCounter()
		{
			remainingCounterText.text = remainingCards.ToString();
		}

		private void StartParticles()
		{
			starParticles.Play();
			glowParticles.Play();
			SetParticlesEmission(true);
		}

		private void SetParticlesEmission(bool state)
		{
			// EmissionModule is a struct, but Unity modules forward to the live system, so setting
			// enabled on these copies changes the particles.
			ParticleSystem.EmissionModule starEmission = starParticles.emission;
			ParticleSystem.EmissionModule glowEmission = glowParticles.emission;

			starEmission.enabled = state;
			glowEmission.enabled = state;
		}

		private void CreateCard()
		{
			DestroyCurrentCard();

			// Decrement comes before indexing: with 3 rewards the cards show entries 2, 1, 0 and
			// the counter reads 2, 1, 0.
			remainingCards--;
			bagState = BagState.Idle;

			Transform cardTransform = Instantiate(cardPrefab);
			cardTransform.SetParent(cardCanvas, false);
			cardTransform.localPosition = cardSpawnPosition.localPosition;

			currentCard = cardTransform.GetComponent<GachaCard>();
			// FlippedCard runs once this card's flip and pulse finish, which re-enables taps.
			currentCard.Init(cardFinalPosition.localPosition,
			                 gachaRewards[remainingCards],
			                 FlippedCard);

			if (bagTransform != null)
			{
				// Two yoyo loops squeeze the bag to a 0.9 x scale and back over 0.5 s.
				bagTransform.DOScaleX(0.9f, 0.25f).SetLoops(2, LoopType.Yoyo);
			}

			UpdateRemainingCounter();
		}

		private void FlippedCard()
		{
			// Zero left means the card just shown was the last, so the next tap finishes instead
			// of drawing another card.
			if (remainingCards > 0)
			{
				bagState = BagState.WaitingToShowCard;
				ConsiderShowingCardTutorial();
			}
			else
			{
				bagState = BagState.WaitingToFinish;
			}
		}

		private void DestroyCurrentCard()
		{
			if (currentCard != null)
			{
				currentCard.DestroyCard();
				currentCard = null;
			}
		}

		private void DestroyCustomizationItems()
		{
			// Object.Destroy takes effect only at frame end, so the loop walks an unchanged child
			// list.
			foreach (Transform child in cardGrid)
			{
				Destroy(child.gameObject);
			}
		}

		private void FinishBagOpening()
		{
			// No branch of OnBagButtonPressed handles Idle, so the bag stops responding until
			// BoughtBag spawns a new one.
			bagState = BagState.Idle;

			DestroyCurrentCard();
			remainingCounter.DOFade(0f, 0.5f);
			for (int i = 0; i < gachaRewards.Count; i++)
			{
				Transform itemTransform = Instantiate(customizationItem);
				itemTransform.SetParent(cardGrid, false);
				// Grid items appear in reward order, staggered 0.1 s apart; the third item starts
				// after 0.2 s.
				itemTransform.GetComponent<GachaCustomizationItem>().Init(gachaRewards[i], i * TIME_BETWEEN_CARDS);
			}

			// The draw already removed one bag locally, so true means the player still holds
			// another bag with this label.
			bool userHasItem = UserDataManager.Instance.InventoryManager.HasItem(Bag.Label);
			// One-time bags offer neither follow-up; otherwise exactly one of the two buttons is
			// shown.
			if (Bag.OneTimeOnly)
			{
				discountButton.gameObject.SetActive(false);
				openNextButton.gameObject.SetActive(false);
			}
			else
			{
				discountButton.gameObject.SetActive(!userHasItem);
				openNextButton.gameObject.SetActive(userHasItem);
			}

			// Marks the first bag as opened on the profile and shows the popup after 0.5 s.
			if (!UserDataManager.Instance.ProfileManager.UserProfile.OpenedFirstBag || GoToCustomizationInsteadOfBack)
            {
                GoToCustomizationInsteadOfBack = false;
                UserDataManager.Instance.ProfileManager.UserProfile.OpenedFirstBag = true;
                DOVirtual.DelayedCall(0.5f, ShowGoToCustomizationPopup);
            }
			informationBars.ShowBottomBar(false);
			// Restores the back action that BoughtBag cleared during the opening.
			BackButtonManager.Instance.SetBaseBackAction(WelnoNexSceneManager.LoadPreviousScene);
		}

		private void ShowGoToCustomizationPopup()
		{
			PopupManager.Instance.ShowMessagePopup(ScriptLocalization.FREE_CASH_CONGRATULATIONS, ScriptLocalization.FIRST_BAG_GO_TO_CUSTOMIZATION, ScriptLocalization.GO, PopupManager.PopupPriority.Medium, () =>
            {
                // Loads through Unity's SceneManager, using the enum's integer value as the build
                // index.
                SceneManager.LoadScene((int)RGScenes.OutGameCustomizationScene);
            });
        }

		private void ShowDiscountPopup()
		{
			MasterAudioHelper.PlayButtonSound();
			// BoughtBag is the purchase callback, and it starts a new opening within this scene.
			PopupManager.Instance.ShowBagDiscountPopup(Bag,
			                                           PopupManager.PopupPriority.Medium,
			                                           BoughtBag);
		}

		private void OpenNextOne()
		{
			MasterAudioHelper.PlayButtonSound();
			// Reloads this scene then returns via the previous-scene call; the resulting stack is
			// managed by WelnoNexSceneManager.
			WelnoNexSceneManager.LoadScene(RGScenes.OutGameGachaBagScene);
			WelnoNexSceneManager.LoadPreviousScene();
		}

		private void BoughtBag()
		{
			// Removes the previous bag and stops particle emission before the next opening begins.
			if (bagTransform != null)
			{
				Destroy(bagTransform.gameObject);
			}
			SetParticlesEmission(false);
			LoadBag();
			informationBars.HideBottomBar(false);
			// While the opening runs, the back action is null; FinishBagOpening sets it again.
			BackButtonManager.Instance.SetBaseBackAction(null);
		}

		private void SetOpenBagTutorialState(bool state)
		{
			// Tutorial objects are optional; when the reference is unassigned, these setters do
			// nothing.
			if (openBagTutorial)
			{
				openBagTutorial.SetActive(state);
			}
		}
		
		private void SetShowCardTutorialState(bool state)
		{
			if (showCardTutorial)
			{
				showCardTutorial.SetActive(state);
			}
		}

		/// <summary>
		/// Decides what a bag-button tap does; Idle means taps are ignored.
		/// </summary>
		private enum BagState
		{
			WaitingToOpen,
			Idle,
			WaitingToShowCard,
			WaitingToFinish
		}
	}
}
