/*
 * Builds a grid of in-app purchase buttons for one shop type and credits completed purchases.
 * Start subscribes to the purchase manager's success and failure events, clears the grid, and
 * loads the shop if the manager is initialized. LoadShop filters packages by type and currency,
 * sorts them by first added quantity, and adds a button for each store product that exists and is
 * purchasable. Purchase events either add the contents to the local inventory or show an error,
 * closing the loading popup in both cases.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.WelnoNex.UI
{
	public class IAPShopController : MonoBehaviour
	{
		[SerializeField]
		private Transform productPrefab;
		[SerializeField]
		private Transform grid;
		[SerializeField]
		private IAPShopType shopType;
		[SerializeField]
		private IAPShopOrder shopOrder;

		/// <summary>
		/// Cached in Awake so Start and OnDestroy subscribe and unsubscribe on the same manager
		/// instance.
		/// </summary>
		private InAppPurchaseManager iapManager;

		private enum IAPShopType
		{
			Cash = 0,
			Gold = 1
		}

		private enum IAPShopOrder
		{
			QuantityAscending = 0,
			QuantityDescending = 1
		}

		private void Awake()
		{
			iapManager = UserDataManager.Instance.InAppPurchaseManager;
		}

		private void Start()
		{
			iapManager.OnItemPurchased += PurchasedItem;
			iapManager.OnItemPurchaseFailed += PurchaseFailed;

			// Removes any children already under the grid before buttons are created.
			foreach (Transform child in grid)
			{
				Destroy(child.gameObject);
			}

			// If the manager is not initialized yet, nothing is loaded here.
			if (iapManager.IsInitialized())
			{
				LoadShop();
			}
		}

		private void OnDestroy()
		{
			iapManager.OnItemPurchased -= PurchasedItem;
			iapManager.OnItemPurchaseFailed -= PurchaseFailed;
		}

		private void LoadShop()
		{
			List<IAPPackage> packages = SelectShopPackages(iapManager.iapPackages);

			switch (shopOrder)
			{
				case IAPShopOrder.QuantityAscending:
					// Sorting by AddedValue[0] relies on SelectShopPackages having kept only
					// packages with added values.
					packages = packages.OrderBy(p => p.Content.AddedValue[0].Quantity).ToList();
					break;
				case IAPShopOrder.QuantityDescending:
					packages = packages.OrderByDescending(p => p.Content.AddedValue[0].Quantity).ToList();
					break;
				default:
					break;
			}

			foreach (IAPPackage package in packages)
			{
				Product product = iapManager.GetProductWithID(package.Content.StoreId);

				if (product != null && product.availableToPurchase)
				{
					Transform newItem = Instantiate(productPrefab);
					newItem.SetParent(grid, false);
					IAPProductButton iapProductButton = newItem.GetComponent<IAPProductButton>();
					iapProductButton.Init(package, product);
				}
			}
		}

		/// <summary>
		/// A package is kept only when it has added values, its "type" property matches the shop
		/// ("cashShop" for Cash, "goldShop" for Gold), and its first added item is the matching
		/// currency: soft for Cash, hard for Gold.
		/// </summary>
		private List<IAPPackage> SelectShopPackages(List<IAPPackage> packages)
		{
			List<IAPPackage> shopPackages = new List<IAPPackage>();

			for (int i = 0; i < packages.Count; i++)
			{
				if (packages[i].Content.AddedValue.Count > 0)
				{
					object currentShopType;
					if (packages[i].Properties != null && packages[i].Properties.TryGetValue ("type", out currentShopType))
					{
						if (shopType == IAPShopType.Cash)
						{
							if (currentShopType as string == "cashShop" && packages[i].Content.AddedValue[0].ItemLabel == CurrencyHelper.SoftCurrency)
							{
								shopPackages.Add(packages[i]);
							}
						}
						else if (shopType == IAPShopType.Gold)
						{
							if (currentShopType as string == "goldShop" && packages[i].Content.AddedValue[0].ItemLabel == CurrencyHelper.HardCurrency)
							{
								shopPackages.Add(packages[i]);
							}
						}
					}
				}
				else
				{
					Debug.LogWarning("IAP package set up correctly: " + packages[i].Label);
				}
			}

			return shopPackages;
		}

		private void PurchasedItem(IAPPackage package)
		{
			// Every added value in the package is credited, not only the first one shown on the
			// button.
			foreach (AddedValue content in package.Content.AddedValue)
			{
				UserDataManager.Instance.InventoryManager.AddLocalItem(content.ItemLabel, content.Quantity);
			}

			PopupManager.Instance.HideLoadingPopup();
		}

		private void PurchaseFailed(string failureReason)
		{
			PopupManager.Instance.HideLoadingPopup();
			// Cancellation is detected by comparing with the enum's name, so a user cancel closes
			// the popup without an error message.
			if (failureReason != PurchaseFailureReason.UserCancelled.ToString())
			{
				PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, failureReason, I2.Loc.ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, null);
			}
		}
	}
}
