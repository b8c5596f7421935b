/*
 * Wraps a customization item and exposes its properties as typed values, loading its icon from
 * Resources and its pending flag from PlayerPrefs; every read happens on access and nothing is
 * cached.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class CustomizationItemData : WelnoNexItemDataContainer
    {
        public CustomizationItemData(Item item)
            : base(item)
        { }

        public string Category
        {
            get { return GetPropertyValueOrDefault<String>("category"); }
        }

        public bool Premium
        {
            get { return GetPropertyValueOrDefault<bool>("premium"); }
        }

        public CustomizationGender Gender
        {
            get
            {
                // Enum.Parse is case-sensitive here, so the stored string must match a
                // CustomizationGender member name exactly; a missing property gives null, which
                // Enum.Parse rejects.
                return (CustomizationGender)Enum.Parse(typeof(CustomizationGender), GetPropertyValueOrDefault<String>("gender"));
            }
        }

        public Sprite ItemSprite
        {
            get { return Resources.Load<Sprite>(string.Format("{0}/{1}/{2}", CustomizationIconsPath, Category, Item.Label)); }
        }

        public bool IsPending
        {
            get { return PlayerPrefsExtras.GetBool(Item.Label, false); }
        }

        public int ItemType
        {
            get { return GetPropertyValueOrDefault<int>("itemType"); }
        }

        // Paths
		private static readonly string CustomizationIconsPath = "CustomizationIcons";
    }
}
