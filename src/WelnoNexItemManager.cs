using System.Collections.Generic;
using Selrolor.WelnoNex.BelviniaServices;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Typed views of the item catalogue. An item's kind is its "type" property; lists keep the
    /// catalogue order and callers sort them.
    /// </summary>
    public class WelnoNexItemManager : ItemManager
    {
        private const string TYPE_PROPERTY = "type";
        private const string TYPE_RACKET = "racket";
        private const string TYPE_BAG = "bag";
        private const string TYPE_CUSTOMIZATION = "customization";

        public List<RacketData> GetRackets()
        {
            return FilterItemsByProperty(TYPE_PROPERTY, TYPE_RACKET).ConvertAll(item => new RacketData(item));
        }

        public List<GachaBagData> GetBags()
        {
            return FilterItemsByProperty(TYPE_PROPERTY, TYPE_BAG).ConvertAll(item => new GachaBagData(item));
        }

        public List<GachaBagData> GetBagsInShop()
        {
            return GetBags().FindAll(bag => bag.ShowInShop);
        }

        public List<CustomizationItemData> GetCustomizationItems()
        {
            return FilterItemsByProperty(TYPE_PROPERTY, TYPE_CUSTOMIZATION).ConvertAll(item => new CustomizationItemData(item));
        }

        /// <summary>
        /// The category is matched exactly, e.g. "Skin" or "Hats".
        /// </summary>
        public List<CustomizationItemData> GetCustomizationItemsFromCategory(string category)
        {
            return GetCustomizationItems().FindAll(item => item.Category == category);
        }

        public bool TryGetCustomizationItemWithLabel(string label, out CustomizationItemData customizationItem)
        {
            customizationItem = GetCustomizationItems().Find(item => item.Item.Label == label);
            return customizationItem != null;
        }
    }
}
