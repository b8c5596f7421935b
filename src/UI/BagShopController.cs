/*
 * Fills the shop content with one item per shop bag, sorted by Order in ascending order, after
 * destroying any children already under content. A bag is skipped with a logged error when its
 * gacha label is empty or unknown, when the first price's draw count falls outside
 * GachaBagData.minCards to maxCards, or when its sprite or prefab is missing. Each remaining bag
 * is instantiated from the item prefab and handed its data through BagShopItem.Init.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Selrolor.Belvinia.Entities;
using I2.Loc;

namespace Selrolor.WelnoNex.UI
{
    public class BagShopController : MonoBehaviour
    {
        [SerializeField] Transform bagItemPrefab;
        [SerializeField] Transform content;
        
        void Start()
        {
            DestroyBags();

            List<GachaBagData> bagList = UserDataManager.Instance.ItemManager.GetBagsInShop();
            bagList = bagList.OrderBy(r => r.Order).ToList();

            foreach (GachaBagData bag in bagList)
            {
                if (string.IsNullOrEmpty(bag.Gacha))
                {
                    Debug.LogError("No gacha configured for bag with label: " + bag.Label);
                    continue;
                }

                GachaConfig gacha;
                if (!UserDataManager.Instance.GachaManager.TryGetGachaWithLabel(bag.Gacha, out gacha))
                {
                    Debug.LogErrorFormat("No gacha with label {0} for bag with label {1}", bag.Gacha, bag.Label);
                    continue;
                }

                // Only the first price's draw count is checked. Both bounds are inclusive: for
                // example, with bounds of 3 and 10, draws of 12 would skip the bag.
                uint draws = gacha.Content.Prices[0].Draws;

                if (draws < GachaBagData.minCards || draws > GachaBagData.maxCards) 
                {
                    Debug.LogError("Gacha's draws above max or below min values for bag with label: " + bag.Label);
                    continue;
                }

                if (bag.BagSprite == null)
                {
                    Debug.LogError("No bag sprite with name: " + bag.Content.Name);
                    continue;
                }

                if (bag.BagPrefab == null)
                {
                    Debug.LogError("No bag prefab with name: " + bag.Content.Name);
                    continue;
                }

                Transform bagItem = Instantiate(bagItemPrefab);
                // Passing false keeps the prefab's local layout under the content parent instead
                // of preserving its world position.
                bagItem.SetParent(content, false);

                bagItem.GetComponent<BagShopItem>().Init(bag);
            }
        }

        void DestroyBags()
        {
            foreach (Transform t in content)
            {
                Destroy(t.gameObject);
            }
        }
    }
}
