/*
 * Shows at most one starter pack offer. That offer is the pack whose Order follows the last one
 * the user bought, or Order 0 if none was bought. It appears only if today falls in that pack's
 * weekday window and its store product exists. If nothing qualifies, the whole object is
 * deactivated.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.WelnoNex.UI
{
    public class StarterPackController : MonoBehaviour
    {
        [SerializeField] private Transform starterPackPrefab;
        [SerializeField] private Transform content;

        private void Start()
        {
            var lastPurchasedIndex = 0;

            // LastPurchasedStarterPack is written by StarterPackItem after a purchase.
            if (UserDataManager.Instance.ProfileManager.UserProfile.PurchasedAnyStarterPack())
            {
                lastPurchasedIndex = UserDataManager.Instance.ProfileManager.UserProfile.LastPurchasedStarterPack;
                lastPurchasedIndex++;
            }

            // DayOfWeek runs from Sunday = 0 to Saturday = 6.
            var dayOfWeek = (int)UserDataManager.Instance.GetCurrentTime().DayOfWeek;

            var starterPacks = UserDataManager.Instance.InAppPurchaseManager.GetStarterPacks();
            var packDisplayed = false;

            foreach (var starterPack in starterPacks)
            {
                if (starterPack.Order == lastPurchasedIndex)
                {
                    var startDay = starterPack.StartDay;
                    var endDay = starterPack.EndDay;

                    // A window wrapping past Saturday is unrolled; for example, Friday 5 to Monday
                    // 1 becomes 5..8.
                    if (endDay < startDay)
                    {
                        endDay += 7;
                    }

                    // With window 5..8, Saturday 6 passes the first test, Sunday 0 passes the
                    // second since 0 + 7 <= 8, and Wednesday 3 fails both.
                    if ((dayOfWeek >= startDay && dayOfWeek <= endDay) || dayOfWeek + 7 <= endDay)
                    {
                        Product product;
                        if (UserDataManager.Instance.InAppPurchaseManager.TryGetProductWithID(starterPack.Content.StoreId, out product))
                        {
                            DisplayPack(starterPack, product);
                            packDisplayed = true;
                            break;
                        }
                        // A matching, active pack without a store product stops the search, and
                        // the object is hidden below.
                        Debug.LogErrorFormat("No IAP defined with id: {0}", starterPack.Content.StoreId);
                        break;
                    }
                    // An inactive match is logged, and the loop keeps looking for another pack
                    // with the same Order.
                    Debug.LogFormat("Pack with order {0} is inactive at the time", lastPurchasedIndex);
                }
            }

            if (!packDisplayed)
            {
                gameObject.SetActive(false);
                Debug.Log("No pack found with order: " + lastPurchasedIndex);
            }
        }

        private void DisplayPack(PromotionPackData starterPack, Product product)
        {
            var packItem = Instantiate(starterPackPrefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            packItem.SetParent(content, false);
            var itemController = packItem.GetComponent<StarterPackItem>();
            itemController.Init(starterPack, product);
        }
    }
}
