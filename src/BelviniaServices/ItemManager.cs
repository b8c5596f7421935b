using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using System.Collections.Generic;
using System;

namespace Selrolor.WelnoNex.BelviniaServices
{
    /// <summary>Управление предмета</summary>
    public class ItemManager
    {
        #region Данные и свойства
        /// <summary>Список предметов</summary>
        public List<Item> Items { get; private set; }


        /// <summary>Список пакетов предметов</summary>
        public List<ItemPackage> ItemPackages { get; private set; }
        #endregion


        /// <summary>Инициализация</summary>
        /// <param name="items">список предметов</param>
        /// <param name="itemPackages">список пакетов предметов</param>
        public void InitializeItemManager(System.Collections.Generic.List<Item> items, List<ItemPackage> itemPackages)
        {
            // The lists are stored by reference, not copied. Later changes to the caller's lists
            // show up here.
            Items = items;
            ItemPackages = itemPackages;
        }


        /// <summary>Получить предметы, удовлетворяющие условию пользовательского свойства</summary>
        /// <param name="property">название свойства</param>
        /// <param name="value">его значение</param>
        /// <returns>список предметов, подходящих под условия</returns>
        public List<Item> FilterItemsByProperty<T>(string property, T value)
        {
            List<Item> resultItems = new List<Item>();

            // This must run after initialization. Until InitializeItemManager is called, Items is
            // null.
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Properties.ContainsKey(property))
                {
                    // Convert.ChangeType throws if a stored value cannot be converted to T. For
                    // example, the text "abc" with T as int throws FormatException, so one bad
                    // property ends the whole search. Items that lack the property are skipped
                    // instead.
                    T cast = (T)Convert.ChangeType(Items[i].Properties[property], typeof(T));
                    // The default equality for T is used, so strings match case-sensitively.
                    if (EqualityComparer<T>.Default.Equals(cast, value))
                    {
                        resultItems.Add(Items[i]);
                    }
                }
            }

            return resultItems;
        }


        /// <summary>Получить пакеты предметов, удовлетворяющие условию пользовательского свойства</summary>
        /// <param name="property">название свойства</param>
        /// <param name="value">его значение</param>
        /// <returns>список пакетов предметов, подходящих под условия</returns>
        public List<ItemPackage> FilterItemPackagesByProperty<T>(string property, T value)
        {
            List<ItemPackage> resultItems = new List<ItemPackage>();

            for (int i = 0; i < ItemPackages.Count; i++)
            {
                if (ItemPackages[i].Properties.ContainsKey(property))
                {
                    // The same conversion rule applies to packages: a value that cannot be
                    // converted to T throws and stops the filter.
                    T cast = (T)Convert.ChangeType(ItemPackages[i].Properties[property], typeof(T));
                    if (EqualityComparer<T>.Default.Equals(cast, value))
                    {
                        resultItems.Add(ItemPackages[i]);
                    }
                }
            }

            return resultItems;
        }


        /// <summary>Найти предмет по имени в списке</summary>
        /// <param name="itemLabel">имя предмета</param>
        /// <param name="item">искомый предмет, в случае неудачи null</param>
        /// <returns>true, если предмет найден</returns>
        public bool TryGetItem(string itemLabel, out Item item)
        {
            // Item is null whenever the method returns false, including for an empty list.
            item = null;

            for (int i = 0; i < Items.Count; i++)
            {
                // Labels are compared exactly and case-sensitively. When labels repeat, the first
                // match in list order wins.
                if (Items[i].Label == itemLabel)
                {
                    item = Items[i];
                    return true;
                }
            }

            return false;
        }
    }
}
