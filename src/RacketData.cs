/*
 * Wraps a racket item so UI code can read its typed properties, a localization key built from the
 * content name and an icon loaded from Resources by label; each read goes back to the underlying
 * item.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class RacketData : WelnoNexItemDataContainer
    {
        public RacketData(Item item)
            : base(item)
        { }

        public string Label
        {
            get { return this.Item.Label; }
        }

        public string LocalizedName
        {
            get
            {
                // The key is "Rackets/" followed by the content name, not the label used for the
                // icon.
                return I2.Loc.ScriptLocalization.Get(RACKET_LOCALIZATION_CATEGORY + this.Content.Name);
            }
        }

        public int Level
        {
            get { return GetPropertyValueOrDefault<int>("level"); }
        }

        public bool Premium
        {
            get { return GetPropertyValueOrDefault<bool>("premium"); }
        }

        public RacketStatLevels Power
        {
            // The stored integer is cast straight to the enum with no range check, and a missing
            // property gives the enum value 0; Accuracy below works the same way.
            get { return (RacketStatLevels)GetPropertyValueOrDefault<int>("power"); }
        }

        public RacketStatLevels Accuracy
        {
            get { return (RacketStatLevels)GetPropertyValueOrDefault<int>("accuracy"); }
        }

        public Sprite RacketSprite
        {
            get { return Resources.Load<Sprite>(RacketIconsPath + Item.Label); }
        }

        public int Order
        {
            get { return GetPropertyValueOrDefault<int>("order"); }
        }

        // Paths
		private static readonly string RacketIconsPath = "RacketIcons/";
        private static readonly string RACKET_LOCALIZATION_CATEGORY = "Rackets/";
    }
}
