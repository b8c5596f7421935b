/*
 * Shows rackets in a three-tab window (standard, premium, owned) using a reused pool of
 * RacketShopItem instances. The first OnEnable loads the racket list and opens on the Owned tab
 * when a new-racket notification is pending; later enables only refresh item states. Each tab
 * switch filters racketItems and hands the result to FillRacketList, which reinitializes pooled
 * items, creates missing ones and hides the rest. Equipping a racket in any item refreshes every
 * item, so the previously equipped one shows as owned.
 */
using System;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class RacketShopController : TabbedWindow
    {
		[SerializeField]
		private Transform content;
		[SerializeField]
		private Transform racketShopItemPrefab;
		[SerializeField]
		private ScrollRect scrollRect;
		[SerializeField]
		private Image scrollbarHandle;

		private bool initialized = false;

		private enum RacketShopTabs
		{
			Standard = 0,
			Premium = 1,
			Owned = 2
		}
		private List<RacketData> racketItems;
		/// <summary>
		/// Pool of created items; entries are hidden rather than destroyed when a tab has fewer
		/// rackets.
		/// </summary>
		private List<Transform> racketShopItems = new List<Transform>();
		/// <summary>
		/// After FillRacketList this holds the value for the last racket, which
		/// ShowBackButtonHintIfNeeded reads.
		/// </summary>
		private bool showUseHint = false;
		[SerializeField]
		private GameObject backButtonHint;

		private void OnEnable()
		{
			if (initialized)
			{
				RefreshCurrentRackets();
			}
			else
			{
				// SwitchedTab casts the tab index to RacketShopTabs, so the base window's tab
				// count must equal the enum's three names.
				if (Enum.GetNames(typeof(RacketShopTabs)).Length != tabs.Length)
				{
					Debug.LogError("Tabs not setup properly");
					return;
				}
				
				DestroyElements();
				racketItems = UserDataManager.Instance.ItemManager.GetRackets();

				RacketShopTabs initTabType = RacketShopTabs.Standard;
				if (PlayerPrefsExtras.GetBool("NewRacketNotificationIsActive"))
				{
					initTabType = RacketShopTabs.Owned;
				}
				
				InitTabbedWindow(typeof(RacketShopTabs), (int)initTabType);
				initialized = true;
			}
		}

		protected override void SwitchedTab(int number, Color tabColor)
		{
			SwitchTab((RacketShopTabs)number);
		}

		private void SwitchTab(RacketShopTabs tab)
		{
			switch (tab)
			{
				case RacketShopTabs.Standard:
					LoadStandardTab();
					break;
				case RacketShopTabs.Premium:
					LoadPremiumTab();
					break;
				case RacketShopTabs.Owned:
					LoadOwnedTab();
					break;
			}

			// A value of 1 scrolls the list back to the top.
			scrollRect.verticalNormalizedPosition = 1;
		}

		private void DestroyElements()
		{
			foreach (Transform item in content)
			{
				Destroy(item.gameObject);
			}
			racketShopItems.Clear();
		}

		private void LoadStandardTab()
		{
			LoadPremiumRackets(false);
		}

		private void LoadPremiumTab()
		{
			LoadPremiumRackets(true);
		}

		/// <summary>
		/// A racket counts as owned when its inventory quantity is above zero.
		/// </summary>
		private void LoadOwnedTab()
		{
			List<RacketData> ownedRackets = new List<RacketData>();

			for (int i = 0; i < racketItems.Count; i++)
			{
				if (UserDataManager.Instance.InventoryManager.GetItemQuantity(racketItems[i].Label) > 0)
				{
					ownedRackets.Add(racketItems[i]);
				}
			}
			FillRacketList(ownedRackets);
		}

		private void LoadPremiumRackets(bool premium)
		{
			List<RacketData> filteredRackets = new List<RacketData>();

			for (int i = 0; i < racketItems.Count; i++)
			{
				bool racketPremium = racketItems[i].Premium;
				if (racketPremium == premium)
				{
					filteredRackets.Add(racketItems[i]);
				}
			}
			FillRacketList(filteredRackets);
		}

		private void FillRacketList(List<RacketData> rackets)
		{
			int currentRacketIndex = 0;
			for (int i = 0; i < rackets.Count; i++)
			{
				showUseHint = false;
				if (PlayerPrefsExtras.GetBool("NewRacketNotificationIsActive") && i == rackets.Count-1)
				{
					showUseHint = true;
				}
				
				// Example: with five pooled items and three rackets, items 0 to 2 are
				// reinitialized (Init reactivates them) and items 3 and 4 are hidden by the loop
				// below.
				if (racketShopItems.Count > i)
				{
					racketShopItems[currentRacketIndex].GetComponent<RacketShopItem>().Init(rackets[i], showUseHint);
				}
				else
				{
					Transform newRacket = Instantiate(racketShopItemPrefab);
					newRacket.SetParent(content, false);
					newRacket.GetComponent<RacketShopItem>().Init(rackets[i], showUseHint);			
					racketShopItems.Add(newRacket);
					// Handlers are added only when an item is created, so reused items keep a
					// single subscription each.
					newRacket.GetComponent<RacketShopItem>().EquippedRacket += RefreshCurrentRackets;
					newRacket.GetComponent<RacketShopItem>().EquippedRacket += ShowBackButtonHintIfNeeded;
				}
				currentRacketIndex++;
			}

			// The hint appears on one fill only; clearing the flag keeps later tab switches from
			// showing it again.
			PlayerPrefsExtras.SetBool("NewRacketNotificationIsActive", false);
				
			for (int i = currentRacketIndex; i < racketShopItems.Count; i++)
			{
				racketShopItems[i].gameObject.SetActive(false);
			}
		}

		private void RefreshCurrentRackets()
		{	
			for (int i = 0; i < racketShopItems.Count; i++)
			{
				racketShopItems[i].GetComponent<RacketShopItem>().RefreshState();
			}
		}

		private void ShowBackButtonHintIfNeeded()
		{
			if (backButtonHint)
			{
				backButtonHint.SetActive(showUseHint);
			}
		}
    }
}
