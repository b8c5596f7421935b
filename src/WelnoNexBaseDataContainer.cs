/*
 * Base classes that give typed access to a resource's property dictionary. The root class converts
 * stored values on demand and falls back to defaults. Each subclass keeps a typed reference to its
 * item, item package or IAP package alongside the base reference and exposes its Content.
 */
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public abstract class WelnoNexBaseResourceDataContainer
    {
        public BaseResource BaseResource;

        public WelnoNexBaseResourceDataContainer(BaseResource resource)
        {
            BaseResource = resource;
        }

        protected T GetPropertyValueOrDefault<T>(string key)
        {
            if (BaseResource.Properties.ContainsKey(key))
            {
                // Convert.ChangeType needs the stored value to be convertible to T: a stored long
                // 5 comes back as int 5, while an unconvertible value throws.
                return (T)System.Convert.ChangeType(BaseResource.Properties[key], typeof(T));
            }

            // A missing key gives false, 0 or null for the usual property types.
            return (T)GetDefaultValue(typeof(T));
        }

        protected T GetPropertyValueOrDefault<T>(string key, T defaultValue)
        {
            if (BaseResource.Properties.ContainsKey(key))
            {
                return (T)System.Convert.ChangeType(BaseResource.Properties[key], typeof(T));
            }

            return defaultValue;
        }

        private object GetDefaultValue(Type t)
        {
            // Activator.CreateInstance on a value type yields its zero value, matching default(T)
            // for a type known only at run time.
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }

    public abstract class WelnoNexItemDataContainer : WelnoNexBaseResourceDataContainer
    {
        public Item Item;

        public WelnoNexItemDataContainer(Item item)
            : base(item)
        {
            // Same object as BaseResource, kept with its concrete type so callers avoid a cast.
            this.Item = item;
        }

        public Item.Configuration Content
        {
            get { return Item.Content; }
        }
    }

    public class WelnoNexItemPackageDataContainer : WelnoNexBaseResourceDataContainer
    {
        public ItemPackage ItemPackage;

        public WelnoNexItemPackageDataContainer(ItemPackage itemPackage)
            : base(itemPackage)
        {
            this.ItemPackage = itemPackage;
        }

        public ItemPackage.Configuration Content
        {
            get { return ItemPackage.Content; }
        }
    }

    public class WelnoNexIAPPackageDataContainer : WelnoNexBaseResourceDataContainer
    {
        public IAPPackage IAPPackage;

        public WelnoNexIAPPackageDataContainer(IAPPackage iapPackage)
            : base(iapPackage)
        {
            this.IAPPackage = iapPackage;
        }

        public IAPPackage.Configuration Content
        {
            get { return IAPPackage.Content; }
        }
    }
}
