/*
 * Drives the character customization screen: it checks the tab setup, slides the screen in, spins
 * the shop-button rays, loads the character from the user profile, shows first-visit hints and
 * opens the Style tab. Tab switches show one of three section objects and hide the other two.
 * LoadCategory fills the shared content list with item prefabs filtered by gender and ownership.
 * When the profile's equipment changes, the character is rebuilt behind a loading popup, which
 * closes once customization reports it has finished. The racket, bag and back buttons each slide
 * the screen out before loading the next scene.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class CustomizationSceneController : TabbedWindow
	{
		/// <summary>
		/// Order must match the tab objects: each value's index is the tab number passed to
		/// SwitchedTab, so Style is tab 0.
		/// </summary>
		private enum CustomizationSections
		{
			Style,
			Clothes,
			Accessories
		}

		[SerializeField]
		private CharacterCustomizationManager characterCustomizationManager;

		[SerializeField]
		private CustomizationStyleSection styleSection;

		[SerializeField]
		private CustomizationClothesSection clothesSection;

		[SerializeField]
		private CustomizationAccessoriesSection accessoriesSection;

		[SerializeField]
		private Transform content = null;

		[SerializeField]
		private Transform customizationItemPrefab = null;

		[SerializeField]
		private Button racketsButton = null;

		[SerializeField]
		private Transform racketsRays;

		[SerializeField]
		private Button bagsButton = null;

		[SerializeField]
		private Transform bagsRays;

		[SerializeField]
		private GameObject sexNotification;

		[SerializeField]
		private GameObject styleNotification;

		[SerializeField]
		private GroupSlider groupSlider;

		private void Awake()
		{
		}

		private void Start()
		{
			// On a mismatch Start returns here, so no events are subscribed, no hints are shown,
			// no tab is opened and no back action is set.
			if (Enum.GetNames(typeof(CustomizationSections)).Length != tabs.Length)
			{
				Debug.LogError("Tabs not setup properly");
				return;
			}

			groupSlider.SlideIn(null);

			// Animate rays
			racketsRays.DOLocalRotate(new Vector3(0, 0, -90), 6).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
			// Incremental loops add another -90 degrees on top of the last each 6-second cycle, so
			// with linear easing both ray sets turn steadily at 15 degrees per second with no end.
			bagsRays.DOLocalRotate(new Vector3(0, 0, -90), 6).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);

			if (characterCustomizationManager != null)
			{
				characterCustomizationManager.Init(UserDataManager.Instance.ProfileManager.UserProfile);
			}

			UserDataManager.Instance.ProfileManager.UserProfile.UpdatedEquipment += UpdateCharacter;
			CharacterCustomization.CustomizationFinished += HideLoading;

			// new categories notifications
			UpdateNotifications();

			// Guide
			if (UserDataManager.Instance.ProfileManager.UserProfile.VisitedCustomization)
			{
				if (sexNotification)
					sexNotification.SetActive(false);

				if (styleNotification)
					styleNotification.SetActive(false);
			}
			else
			{
				if (sexNotification)
				{
					sexNotification.SetActive(true);
					// The hint stays for 10 seconds, then shrinks to zero height over 0.5 seconds
					// and is deactivated; the style hint below works the same way.
					sexNotification.transform.DOScaleY(0, 0.5f).SetDelay(10).OnComplete(() =>
					{
						sexNotification.SetActive(false);
					});
				}

				if (styleNotification)
				{
					styleNotification.SetActive(true);
					styleNotification.transform.DOScaleY(0, 0.5f).SetDelay(10).OnComplete(() =>
					{
						styleNotification.SetActive(false);
					});
				}

				// Set right after the hints are started, so they appear only on the first visit.
				UserDataManager.Instance.ProfileManager.UserProfile.VisitedCustomization = true;
			}

			InitTabbedWindow(typeof(CustomizationSections), 0);

			BackButtonManager.Instance.SetBaseBackAction(GoBack);
		}

		protected override void SwitchedTab(int number, Color tabColor)
		{
			SwitchTab((CustomizationSections)number);
		}

		private void SwitchTab(CustomizationSections tab)
		{
			switch (tab)
			{
				case CustomizationSections.Style:
					LoadStyle();
					break;
				case CustomizationSections.Clothes:
					LoadClothes();
					break;
				case CustomizationSections.Accessories:
					LoadAccessories();
					break;
			}
		}

		private void OnEnable()
		{
			// Listeners are added on enable and removed on disable, so toggling the object does
			// not stack duplicate handlers.
			if (racketsButton)
				racketsButton.onClick.AddListener(GoToRacketShop);

			if (bagsButton)
				bagsButton.onClick.AddListener(GoToBagShop);
		}

		private void OnDisable()
		{
			if (racketsButton)
				racketsButton.onClick.RemoveListener(GoToRacketShop);

			if (bagsButton)
				bagsButton.onClick.RemoveListener(GoToBagShop);
		}

		private void OnDestroy()
		{
			UserDataManager.Instance.ProfileManager.UserProfile.NotifyProfileUpdate();
			CharacterCustomization.CustomizationFinished -= HideLoading;
		}

		/// <summary>
		/// Clears the content list and adds one entry per matching item of the category, sorted by
		/// display name. Gender must match exactly: with onlyGenderItems false only items marked
		/// Both pass, and with it true a male profile gets only Male items, not Both ones. With
		/// onlyOwnedItems true, an item is kept only if the inventory holds its label.
		/// </summary>
		public void LoadCategory(string category, bool onlyOwnedItems, bool onlyGenderItems)
		{
			DestroyElements();

			CustomizationGender gender;

			if (onlyGenderItems)
				gender = UserDataManager.Instance.ProfileManager.UserProfile.isMale ? CustomizationGender.Male : CustomizationGender.Female;
			else
				gender = CustomizationGender.Both;

			List<CustomizationItemData> items = UserDataManager.Instance.ItemManager.GetCustomizationItemsFromCategory(category);
			items = items.OrderBy(c => { return c.Content.Name; }).ToList();

			foreach (CustomizationItemData item in items)
			{
				if (item.Gender == gender)
				{
					if (onlyOwnedItems)
					{
						if (UserDataManager.Instance.InventoryManager.HasItem(item.Item.Label))
						{
							AddCustomizationItem(item);
						}
					}
					else
					{
						AddCustomizationItem(item);
					}
				}
			}
		}

		private void AddCustomizationItem(CustomizationItemData item)
		{
			Transform itemTransform = Instantiate(customizationItemPrefab);
			// worldPositionStays false keeps the prefab's local layout values under the content
			// transform.
			itemTransform.SetParent(content, false);
			itemTransform.GetComponent<CustomizationItem>().Init(item, UpdateNotifications);
		}

		private void DestroyElements()
		{
			// Destroy is deferred to the end of the frame, so old children are still in content
			// while the new ones are added.
			foreach (Transform child in content)
			{
				Destroy(child.gameObject);
			}
		}

		private void LoadStyle()
		{
			styleSection.Show();
			clothesSection.Hide();
			accessoriesSection.Hide();
		}

		private void LoadClothes()
		{
			styleSection.Hide();
			clothesSection.Show();
			accessoriesSection.Hide();
		}

		private void LoadAccessories()
		{
			styleSection.Hide();
			clothesSection.Hide();
			accessoriesSection.Show();
		}

		private void GoToRacketShop()
		{
			MasterAudioHelper.PlayButtonSound();
			// Static InitialMenu is set before the load so the shop opens on the racket menu; the
			// scene only loads once the slide-out finishes.
			ShopSceneController.InitialMenu = ShopSceneMenu.Racket;
			groupSlider.SlideOut(() =>
			{
				WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
			});
		}

		private void GoToBagShop()
		{
			MasterAudioHelper.PlayButtonSound();
			ShopSceneController.InitialMenu = ShopSceneMenu.Bag;
			groupSlider.SlideOut(() =>
			{
				WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
			});
		}

		/// <summary>
		/// Runs on each equipment update. The loading popup stays up until CustomizationFinished
		/// calls HideLoading; with no manager set, nothing happens.
		/// </summary>
		private void UpdateCharacter(CustomizationCategories category)
		{
			if (characterCustomizationManager != null)
			{
				PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);

				characterCustomizationManager.Init(UserDataManager.Instance.ProfileManager.UserProfile, category);

				Resources.UnloadUnusedAssets();
			}
		}

		private void HideLoading()
		{
			PopupManager.Instance.HideLoadingPopup();
		}

		void GoBack()
		{
			groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
		}

		private void UpdateNotifications()
		{
			// Refreshes every section's badge; also handed to each item as its change callback.
			styleSection.UpdateStyleNotification();
			clothesSection.UpdateClothesNotification();
			accessoriesSection.UpdateAccessoriesNotification();
		}
	}
}
