using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Store listener for the app-store packages. A paid purchase is credited to the backend
    /// inventory first; only then is it confirmed to the store and OnItemPurchased raised, whose
    /// listeners mirror the contents locally. Every purchase ends in one of the two events.
    /// </summary>
    public class InAppPurchaseManager : MonoBehaviour, IStoreListener
    {
        private const string STARTER_PACK_TYPE = "starterPack";
        private const string TOKEN_PACK_TYPE = "minigame_tokens";

        public event Action<IAPPackage> OnItemPurchased;
        public event Action<string> OnItemPurchaseFailed;

        public List<IAPPackage> iapPackages = new List<IAPPackage>();

        private IStoreController storeController;
        private IExtensionProvider extensionProvider;

        public void InitializePurchasing(List<IAPPackage> packages)
        {
            iapPackages = packages;
            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (IAPPackage package in packages)
            {
                builder.AddProduct(package.Content.StoreId, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public bool IsInitialized()
        {
            return storeController != null && extensionProvider != null;
        }

        /// <summary>
        /// Throws while the store is not initialized; callers check IsInitialized or catch.
        /// </summary>
        public Product GetProductWithID(string productId)
        {
            return storeController.products.WithID(productId);
        }

        public bool TryGetProductWithID(string productId, out Product product)
        {
            product = IsInitialized() ? GetProductWithID(productId) : null;
            return product != null;
        }

        public bool TryGetProductFromPackage(string packageLabel, out Product product)
        {
            IAPPackage package = iapPackages.Find(p => p.Label == packageLabel);
            if (package == null)
            {
                product = null;
                return false;
            }

            return TryGetProductWithID(package.Content.StoreId, out product);
        }

        public List<PromotionPackData> GetStarterPacks()
        {
            return GetPromotionPacks(STARTER_PACK_TYPE);
        }

        public List<PromotionPackData> GetTokenPacks()
        {
            return GetPromotionPacks(TOKEN_PACK_TYPE);
        }

        private List<PromotionPackData> GetPromotionPacks(string type)
        {
            var packs = new List<PromotionPackData>();
            foreach (IAPPackage package in iapPackages)
            {
                object packageType;
                if (package.Properties != null && package.Properties.TryGetValue("type", out packageType) && packageType as string == type)
                {
                    packs.Add(new PromotionPackData(package));
                }
            }

            return packs;
        }

        public void BuyProductID(string productId)
        {
            if (!IsInitialized())
            {
                Debug.LogErrorFormat("Cannot buy '{0}': purchasing is not initialized", productId);
                PurchaseFailed(PurchaseFailureReason.PurchasingUnavailable.ToString());
                return;
            }

            Product product = GetProductWithID(productId);
            if (product != null && product.availableToPurchase)
            {
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.LogErrorFormat("Cannot buy '{0}': the product is not available", productId);
                PurchaseFailed(PurchaseFailureReason.ProductUnavailable.ToString());
            }
        }

        /// <summary>
        /// Only the Apple stores restore purchases on request; elsewhere they come back on their own
        /// when the store initializes.
        /// </summary>
        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                Debug.LogError("Cannot restore purchases: purchasing is not initialized");
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                extensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
                {
                    Debug.Log("Restore purchases finished: " + result);
                });
            }
            else
            {
                Debug.Log("Restoring purchases is not supported on this platform");
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            storeController = controller;
            extensionProvider = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("Purchasing failed to initialize: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string productId = e.purchasedProduct.definition.id;
            IAPPackage package = iapPackages.Find(p => p.Content.StoreId == productId);
            if (package == null)
            {
                Debug.LogErrorFormat("No package sells the product '{0}'", productId);
                PurchaseFailed(PurchaseFailureReason.ProductUnavailable.ToString());
                return PurchaseProcessingResult.Complete;
            }

            // The store keeps the purchase pending until the backend holds the contents.
            StartCoroutine(CreditPackage(package, e.purchasedProduct));
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.LogFormat("Purchase of '{0}' failed: {1}", product != null ? product.definition.id : string.Empty, failureReason);
            PurchaseFailed(failureReason.ToString());
        }

        private IEnumerator CreditPackage(IAPPackage package, Product product)
        {
            var items = new ItemsCollection();
            foreach (AddedValue addedValue in package.Content.AddedValue)
            {
                items.Add(addedValue.ItemLabel, addedValue.Quantity);
            }

            // The store's transaction id names the request.
            var request = Registry.InventoryRequestFactory.PrepareAddToInventoryRequest(
                UserDataManager.Instance.ProfileManager.UserProfile.Id, items, "IAP_" + product.transactionID);
            yield return request.Send();

            if (request.IsSuccessful)
            {
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Info, string.Format("Credited purchased package \"{0}\"", package.Label));
                storeController.ConfirmPendingPurchase(product);
                if (OnItemPurchased != null)
                {
                    OnItemPurchased(package);
                }
            }
            else
            {
                // Left pending, so the store delivers the purchase again on a later start.
                Registry.Log.Log(BelviniaManager.LOG_CHANNEL, LogSeverity.Error, request.Error.Message);
                PurchaseFailed(request.Error.Message);
            }
        }

        private void PurchaseFailed(string reason)
        {
            if (OnItemPurchaseFailed != null)
            {
                OnItemPurchaseFailed(reason);
            }
        }
    }
}
