/*
 * Wraps an in-app purchase promotion pack, reading its sort order, price multiplier and day window
 * from the package's properties and loading its icon from Resources by label.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class PromotionPackData : WelnoNexIAPPackageDataContainer
    {
        public PromotionPackData(IAPPackage itemPackage)
            : base(itemPackage)
        {
        }

        public string Label
        {
            get { return IAPPackage.Label; }
        }

        public int Order
        {
            get { return GetPropertyValueOrDefault<int>("order"); }
        }

        public int PriceMultiplier
        {
            // Falls back to 2 when the package has no "priceMultiplier" property; order, start day
            // and end day fall back to 0.
            get { return GetPropertyValueOrDefault<int>("priceMultiplier", 2); }
        }

        public Sprite PackSprite
        {
            get
            {
                return Resources.Load<Sprite>(StarterPackIconsPath + Label);
            }
        }

        public int StartDay
        {
            get { return GetPropertyValueOrDefault<int>("startDay"); }
        }

        public int EndDay
        {
            get { return GetPropertyValueOrDefault<int>("endDay"); }
        }

        private static readonly string StarterPackIconsPath = "StarterPackIcons/";
    }
}
