/*
 * Wraps a gacha bag item. The constructor decodes the optional male and female gacha lists from
 * JSON strings in the item's properties. The properties read other settings and load the bag's
 * sprites and prefab from Resources by name. The Try methods draw one entry at random from a
 * decoded list, and lookups run on each access without caching.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol;
using Prime31;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class GachaBagData : WelnoNexItemDataContainer
    {
        public GachaBagData(Item item)
            : base(item)
        {
            object genericObject;

            JSONProtocolSerializer serializer = new JSONProtocolSerializer();

            // A missing property leaves that list null, and the random pickers below then return
            // false.
            if (item.Properties.TryGetValue("maleGacha", out genericObject))
            {
                maleGachas = Json.decode<List<string>>(genericObject as string);
            }

            if (item.Properties.TryGetValue("femaleGacha", out genericObject))
            {
                femaleGachas = Json.decode<List<string>>(genericObject as string);
            }
        }

        public string Label
        {
            get { return Item.Label; }
        }
        public string LocalizedName
        {
            get { return I2.Loc.ScriptLocalization.Get(Content.Name); }
        }
        public string LocalizedDescription
        {
            get { return I2.Loc.ScriptLocalization.Get(Content.Description); }
        }

        public Sprite BagSprite
        {
            // Loads "BagIcons/" plus the content name; the small variant below and GetBagSmallIcon
            // append "Small" to the same path.
            get { return Resources.Load<Sprite>(BagIconsPath + Content.Name); }
        }

        public Sprite BagSmallSprite
        {
            get { return Resources.Load<Sprite>(BagIconsPath + Content.Name + "Small"); }
        }

        public string Gacha
        {
            get { return GetPropertyValueOrDefault<string>("gacha"); }
        }

        public Transform BagPrefab
        {
            // The prefab is keyed by the item label, not by the content name the sprites use.
            get { return Resources.Load<Transform>(BagPrefabsPath + Label); }
        }

        public bool OneTimeOnly
        {
            get { return GetPropertyValueOrDefault<bool>("OneTimeOnly"); }
        }

        public bool ShowInShop
        {
            get { return GetPropertyValueOrDefault<bool>("ShowInShop"); }
        }

        /// <summary>
        /// Static, so a caller with only a bag name can fetch its small icon; the return value
        /// tells whether Resources found a sprite at that path.
        /// </summary>
        public static bool GetBagSmallIcon(string bagName, out Sprite bagSprite)
        {
            bagSprite = Resources.Load<Sprite>(BagIconsPath + bagName + "Small");

            return bagSprite != null;
        }

        public int Order
        {
            get { return GetPropertyValueOrDefault<int>("order"); }
        }

        /// <summary>
        /// Mutable statics shared by every bag, not read from item properties.
        /// </summary>
        public static uint minCards = 3;
        public static uint maxCards = 4;

        public bool TryGetRandomMaleGacha(out string gacha)
        {
            if (maleGachas != null && maleGachas.Count > 0)
            {
                // The int overload of Random.Range excludes the upper bound, so a list of 3 yields
                // index 0, 1 or 2 with equal chance.
                gacha = maleGachas[UnityEngine.Random.Range(0, maleGachas.Count)];
                return true;
            }

            // Empty string rather than null, so callers that ignore the return value still get a
            // non-null string.
            gacha = string.Empty;
            return false;
        }

        public bool TryGetRandomFemaleGacha(out string gacha)
        {
            if (femaleGachas != null && femaleGachas.Count > 0)
            {
                gacha = femaleGachas[UnityEngine.Random.Range(0, femaleGachas.Count)];
                return true;
            }

            gacha = string.Empty;
            return false;
        }

        // Paths
        private static readonly string BagIconsPath = "BagIcons/";
        private static readonly string BagPrefabsPath = "BagPrefabs/";

		public const string STANDARD_BAG_LABEL = "StandardBag";
		public const string PREMIUM_BAG_LABEL = "PremiumBag";
		public const string VIP_BAG_LABEL = "VIPBag";

        // Gachas
        private List<string> maleGachas;
        private List<string> femaleGachas;
    }
}
