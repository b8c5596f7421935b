using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Services;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Facebook.Unity;

namespace Selrolor.WelnoNex.BelviniaServices
{
    /// <summary>Управление инвентарем</summary>
    public class InventoryManager : MonoBehaviour
    {
        #region Динамически формируемые имена запросов
        private readonly string inventoryRequestName = "Inventory";
        private double requestIdGenerator;
        #endregion

        #region Ивенты
        /// <summary>Инициализация менеджера инвентаря завершилась успешно</summary>
        public System.Action InitializedInventoryManager;

        /// <summary>Инициализация менеджера инвентаря не смогла завершиться из-за ошибки</summary>
        public System.Action<System.Exception> FailedInventoryManagerInitialization;

        /// <summary>Инвентарь обновился</summary>
        public System.Action InventoryUpdated;
        #endregion

        #region Данные и свойства
        /// <summary>Флаг инициализации</summary>
        public bool Initialized { get; private set; }

        /// <summary>Инвентарь</summary>
        protected ItemsCollection items;
        #endregion


        /// <summary>Инициализация</summary>
        public void InitializeInventoryManager()
        {
            //конструируем запрос
            GetUserInventory();
        }


        /// <summary>Получить количество какого-нибудь одноразового предмета</summary>
        /// <param name="itemLabel">предмета</param>
        /// <returns>если записи предмета в инвентаре нет, то количество равно нулю</returns>
        public uint GetItemQuantity(string itemLabel)
        {
            // Precondition: call only after the inventory has loaded. Until LoadData runs the
            // items field is never assigned, so this dereferences null. A label with no entry
            // reads as 0 rather than throwing.
            return items.ContainsKey(itemLabel) == true ? items[itemLabel] : 0;
        }


        /// <summary>Игрок владеет каким-нибудь предметом</summary>
        /// <param name="itemLabel">название предмета</param>
        /// <returns>true, если количество больше нуля</returns>
        public bool HasItem(string itemLabel)
        {
            // A label whose stored quantity is 0 counts as not owned, the same as a label with no
            // entry.
            return GetItemQuantity(itemLabel) != 0;
        }


        /// <summary>Указать, сколько конкретного предмета игрок должен иметь в инвентаре</summary>
        /// <param name="itemId">идентификатор</param>
        /// <param name="quantity">количество</param>
        protected void SetItemQuantity(string itemId, uint quantity)
        {
            // The indexer assignment overwrites any existing quantity rather than adding to it. It
            // does not raise InventoryUpdated.
            items[itemId] = quantity;
        }


        /// <summary>Получить список всех предметов пользователя</summary>
        /// <param name="gotInventory">callback вызываемый после завершения операции</param>
        public void GetUserInventory(Action gotInventory = null)
        {
            // The profile id is read when the request starts. The profile must already be loaded
            // before the inventory can be fetched.
            StartCoroutine(GetInventory(
                UserDataManager.Instance.ProfileManager.UserProfile.Id,
                gotInventory));
        }


        /// <summary>Создать уникальный идентификатор для запросов инвентаря</summary>
        /// <returns>уникальный идентификатор</returns>
        private string GenerateInventoryRequestIdentifier()
        {
            // The id joins the fixed prefix, the current UTC time as text and a per-instance
            // counter, giving for example "Inventory_<time>_0" and then "Inventory_<time>_1". The
            // counter keeps ids distinct within one instance even when two calls fall on the same
            // clock tick.
            return string.Format("{0}_{1}_{2}", inventoryRequestName, DateTime.UtcNow, requestIdGenerator++);
        }


        /// <summary>Запрос инвентаря</summary>
        /// <param name="profileId">Идентификатор профиля игрока</param>
        /// <param name="gotInventory">callback вызываемый после завершения операции</param>
        private IEnumerator GetInventory(string profileId, Action gotInventory = null)
        {
            // A new flow per call keeps the result and error of one request apart from any other
            // request running at the same time.
            GetInventoryFlow flow = new GetInventoryFlow();
            yield return flow.GetInventory(profileId);
            // A null error means success. The flow sets either Inventory or GetInventoryError,
            // never both.
            if (flow.GetInventoryError == null)
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                    , LogSeverity.Info
                    , "Got inventory");

                // The items are loaded before Initialized is set and before any event fires. This
                // way the listeners below already see the new quantities through GetItemQuantity.
                LoadData(flow.Inventory);

                // This is set again on every successful reload, not only the first. It is never
                // set back to false on failure.
                Initialized = true;

                //вызываем ивент о завершении инициализации
                if (InitializedInventoryManager != null)
                    InitializedInventoryManager();

                // This fires after the initialization event, so subscribers to both hear about the
                // initialization first.
                ExecuteInventoryUpdatedCallback();

                //вызываем callback о завершении инициализации
                if (gotInventory != null)
                    gotInventory();
            }
            else
            {
                // On failure the local items, Initialized and gotInventory are left untouched.
                // Only the failure event reports the error.
                Registry.Log.Log(
                    BelviniaManager.LOG_CHANNEL
                    , LogSeverity.Error
                    , flow.GetInventoryError.Message);

                //вызываем ивент о неудавшейся инициализации
                if (FailedInventoryManagerInitialization != null)
                    FailedInventoryManagerInitialization(flow.GetInventoryError);
            }
        }


        /// <summary>Загрузить данные</summary>
        /// <param name="inventory">Инвентарь</param>
        private void LoadData(Inventory inventory)
        {
            // The loaded collection replaces the previous one as a whole. Local changes made
            // before a reload are dropped in favour of the backend's copy.
            items = inventory.Items;
        }


        /// <summary>Купить пакет предметов </summary>
        /// <param name="itemPackage">пакет</param>
        /// <param name="addLocally">добавить предметы из пакета локально</param>
        /// <param name="itemPackageBought">callback вызываемый после успешной покупки предмета</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void BuyItemPackage(
              Belvinia.Entities.ItemPackage itemPackage
            , bool addLocally
            , System.Action itemPackageBought = null
            , System.Action<System.Exception> errorCallback = null)
        {
            //составляем ордер на покупку
            BuyOrder buyOrder = BuyOrder.CreatePackageBuyOrder();
            buyOrder.ProfileId = UserDataManager.Instance.ProfileManager.UserProfile.Id;
            buyOrder.PurchasableLabel = itemPackage.Label;
            // Only the first price option of the package is offered. The local deduction after
            // success takes its first currency entry.
            buyOrder.RequestedPrice = itemPackage.Content.Price[0];
            // One package per order. The local adding of contents assumes exactly one unit was
            // bought.
            buyOrder.Quantity = 1;

            // The id is generated before the coroutine starts, so each purchase gets its own id at
            // call time.
            string requestId = GenerateInventoryRequestIdentifier();
            StartCoroutine(BuyItemPackage(buyOrder, itemPackage, addLocally, requestId, itemPackageBought, errorCallback));
        }


        /// <summary>Купить пакет предметов</summary>
        /// <param name="order">Ордер на покупку</param>
        /// <param name="itemPackage">пакет</param>
        /// <param name="addLocally">добавить предметы из пакета локально</param>
        /// <param name="requestId">Идентификатор запроса</param>
        /// <param name="itemPackageBought">callback вызываемый после успешной покупки предмета</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>        
        private IEnumerator BuyItemPackage(
              BuyOrder order
            , Belvinia.Entities.ItemPackage itemPackage
            , bool addLocally
            , string requestId
            , System.Action itemPackageBought
            , System.Action<System.Exception> errorCallback)
        {
            // The local inventory is changed only after this request succeeds. A failed purchase
            // leaves the local quantities as they were.
            IRequest<BuyTransaction> request = Registry.ExchangeRequestFactory.PrepareBuyRequest(order, requestId);
            yield return request.Send();

            if (request.IsSuccessful)
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                   , LogSeverity.Info
                   , string.Format("Successfully bought item package \"{0}\"", order.PurchasableLabel));

                // When addLocally is false the package contents are not mirrored here. They appear
                // locally only after a later inventory reload.
                if (addLocally)
                {
                    //добавляем локальное
                    foreach (AddedValue addedValue in itemPackage.Content.Items)
                        AddLocalItem(addedValue.ItemLabel, addedValue.Quantity);
                }

                //снимаем локально цену товара
                KeyValuePair<string, uint> price = order.RequestedPrice.First();
                // Only the first currency pair of the requested price is deducted. Each local add
                // and this removal fire InventoryUpdated separately, so listeners can see the
                // items before the price is taken off.
                RemoveLocalItem(price.Key, price.Value);

                // The success callback runs after all local changes, so it sees the updated
                // quantities.
                if (itemPackageBought != null)
                    itemPackageBought();
            }
            else
            {
                // On failure nothing is changed locally and the success callback is not called.
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                    , LogSeverity.Error
                    , request.Error.Message);

                if (errorCallback != null)
                    errorCallback(request.Error);
            }
        }


        /// <summary>Купить предмет</summary>
        /// <param name="item">предмет</param>
        /// <param name="itemBought">callback вызываемый после успешной покупки предмета</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void BuyItem(
              Belvinia.Entities.Item item
            , System.Action itemBought = null
            , System.Action<System.Exception> errorCallback = null)
        {
            //составляем ордер на покупку
            BuyOrder buyOrder = BuyOrder.CreateItemBuyOrder();
            buyOrder.ProfileId = UserDataManager.Instance.ProfileManager.UserProfile.Id;
            buyOrder.PurchasableLabel = item.Label;
            // As with packages, only the first price option is used for an item purchase.
            buyOrder.RequestedPrice = item.Content.Price[0];
            buyOrder.Quantity = 1;

            string requestId = GenerateInventoryRequestIdentifier();
            // The id is taken before the coroutine starts, which gives each call its own
            // identifier.
            StartCoroutine(BuyItem(buyOrder, requestId, itemBought, errorCallback));
        }


        /// <summary>Купить предмет</summary>
        /// <param name="order">Ордер на покупку</param>
        /// <param name="requestId">Идентификатор запроса</param>
        /// <param name="itemBought">callback вызываемый после успешной покупки предмета</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>        
        private IEnumerator BuyItem(
              BuyOrder order
            , string requestId
            , System.Action itemBought
            , System.Action<System.Exception> errorCallback)
        {
            IRequest<BuyTransaction> request = Registry.ExchangeRequestFactory.PrepareBuyRequest(order, requestId);
            yield return request.Send();

            if (request.IsSuccessful)
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                   , LogSeverity.Info
                   , string.Format("Successfully bought item \"{0}\"", order.PurchasableLabel));

                // The bought item is credited with the order quantity, which is always 1 here. It
                // is credited before the price is deducted.
                AddLocalItem(order.PurchasableLabel, order.Quantity);

                //снимаем локально цену товара
                KeyValuePair<string, uint> price = order.RequestedPrice.First();
                // The price deduction goes through RemoveLocalItem, so spending soft or hard
                // currency on a purchase is also sent to analytics.
                RemoveLocalItem(price.Key, price.Value);

                if (itemBought != null)
                    itemBought();
            }
            else
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                    , LogSeverity.Error
                    , request.Error.Message);

                if (errorCallback != null)
                    errorCallback(request.Error);
            }
        }


        /// <summary>Добавить предметы в инвентарь игрока</summary>
        /// <param name="items">Список предметов и их количество для добавления</param>
        /// <param name="itemsAdded">callback вызываемый после успешного добавления</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void AddItems(ItemsCollection items, Action itemsAdded = null, Action<Exception> errorCallback = null)
        {
            // This returns at once. The result arrives only through the callbacks after the
            // request finishes.
            StartCoroutine(AddItemsOperation(items, itemsAdded, errorCallback));
        }


        /// <summary>Добавить предмет в инвентарь игрока</summary>
        /// <param name="item">Предмет и его количество для добавления</param>
        /// <param name="itemsAdded">callback вызываемый после успешного добавления</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void AddItem(KeyValuePair<string, uint> item, Action itemsAdded = null, Action<Exception> errorCallback = null)
        {
            ItemsCollection items = new ItemsCollection();
            // The single pair is wrapped in a new one-entry collection so that every add goes
            // through the same request path.
            items.Add(item.Key, item.Value);
            AddItems(items, itemsAdded, errorCallback);
        }


        /// <summary>Добавить предмет в инвентарь игрока</summary>
        /// <param name="itemId">Идентификатор предмета для добавления</param>
        /// <param name="amount">Количество</param>
        /// <param name="itemsAdded">callback вызываемый после успешного добавления</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void AddItem(string itemId, uint amount, Action itemsAdded = null, Action<Exception> errorCallback = null)
        {
            ItemsCollection items = new ItemsCollection();
            items.Add(itemId, amount);
            AddItems(items, itemsAdded, errorCallback);
        }


        /// <summary>Зачислить предметы игроку</summary>
        /// <param name="items">Cписок предметов и их количество для добавления</param>
        private IEnumerator AddItemsOperation(ItemsCollection items, Action itemsAdded, Action<Exception> errorCallback)
        {
            // The id is generated inside the coroutine, when the request is actually built.
            string requestId = GenerateInventoryRequestIdentifier();
            IRequest<bool?> request = Registry.InventoryRequestFactory.PrepareAddToInventoryRequest(
                UserDataManager.Instance.ProfileManager.UserProfile.Id, items, requestId);
            yield return request.Send();

            if (request.IsSuccessful)
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                   , LogSeverity.Info
                   , "Successfully added items");

                // Each entry is mirrored one by one and raises InventoryUpdated once per entry,
                // not once per batch.
                foreach (KeyValuePair<string, uint> item in items)
                    AddLocalItem(item.Key, item.Value);

                // The callback runs after every entry has been mirrored locally.
                if (itemsAdded != null)
                    itemsAdded();
            }
            else
            {
                // On failure no entry is mirrored, so the local copy stays as it was before the
                // call.
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                    , LogSeverity.Error
                    , request.Error.Message);

                if (errorCallback != null)
                    errorCallback(request.Error);
            }
        }


        /// <summary>Добавление предметов в инвентарь  локально без отображения флоу</summary>
        /// <param name="item">Предмет и количество для добавления</param>
        public void AddLocalItem(KeyValuePair<string, uint> item)
        {
            // This only changes the local copy. Nothing is sent to the backend.
            AddLocalItem(item.Key, item.Value);
        }


        /// <summary>Добавление предметов в инвентарь  локально без отображения флоу</summary>
        /// <param name="item">Предмет для добавления</param>
        /// <param name="quantity">Количество</param>
        public void AddLocalItem(string item, uint quantity)
        {
            // A label seen for the first time gets an entry with the given quantity. Adding 0
            // still creates the entry and still fires the event.
            if (items.ContainsKey(item))
            {
                // The quantity is a uint, so in an unchecked context a sum above uint.MaxValue
                // wraps around to a small number.
                items[item] += quantity;
            }
            else
            {
                items[item] = quantity;
            }

            // This fires on every local add, including those made as part of a purchase or batch.
            ExecuteInventoryUpdatedCallback();
        }


        /// <summary>Списать предметы в инвентаря игрока</summary>
        /// <param name="items">Список предметов и их количество для списания</param>
        /// <param name="itemsRemoved">callback вызываемый после успешного списания</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void RemoveItems(ItemsCollection items, Action itemsRemoved = null, Action<Exception> errorCallback = null)
        {
            // This returns at once. The local removal happens only after the backend confirms it.
            StartCoroutine(RemoveItemsOperation(items, itemsRemoved, errorCallback));
        }


        /// <summary>Списать предмет в инвентаря игрока</summary>
        /// <param name="item">Предмет и его количество для списания</param>
        /// <param name="itemsRemoved">callback вызываемый после успешного списания</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void RemoveItem(KeyValuePair<string, uint> item, Action itemsRemoved = null, Action<Exception> errorCallback = null)
        {
            ItemsCollection items = new ItemsCollection();
            items.Add(item.Key, item.Value);
            RemoveItems(items, itemsRemoved, errorCallback);
        }


        /// <summary>Списать предмет в инвентаря игрока</summary>
        /// <param name="itemId">Идентификатор предмета для списания</param>
        /// <param name="amount">Количество</param>
        /// <param name="itemsRemoved">callback вызываемый после успешного списания</param>
        /// <param name="errorCallback">callback вызываемый после совершения ошибки
        /// входной параметр - ошибка</param>
        public void RemoveItem(string itemId, uint amount, Action itemsRemoved = null, Action<Exception> errorCallback = null)
        {
            ItemsCollection items = new ItemsCollection();
            items.Add(itemId, amount);
            RemoveItems(items, itemsRemoved, errorCallback);
        }


        /// <summary>Списать предметы игрока</summary>
        /// <param name="items">Cписок предметов и их колличество для списания</param>
        private IEnumerator RemoveItemsOperation(ItemsCollection items, Action itemsRemoved, Action<Exception> errorCallback)
        {
            // The id is generated when the request is built, so each removal attempt has its own
            // id.
            string requestId = GenerateInventoryRequestIdentifier();
            IRequest<bool?> request = Registry.InventoryRequestFactory.PrepareRemoveFromInventoryRequest(
                UserDataManager.Instance.ProfileManager.UserProfile.Id,
                items, requestId);
            yield return request.Send();

            if (request.IsSuccessful)
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                   , LogSeverity.Info
                   , "Successfully removed items");

                // Each entry is removed locally one by one, firing InventoryUpdated once per
                // entry. Currency entries are also reported to analytics.
                foreach (KeyValuePair<string, uint> item in items)
                    RemoveLocalItem(item.Key, item.Value);

                if (itemsRemoved != null)
                    itemsRemoved();
            }
            else
            {
                Registry.Log.Log(
                        BelviniaManager.LOG_CHANNEL
                    , LogSeverity.Error
                    , request.Error.Message);

                // On failure the local quantities are left unchanged.
                if (errorCallback != null)
                    errorCallback(request.Error);
            }
        }


        /// <summary>Списание предметов из инвентарь локально без отображения флоу</summary>
        public void RemoveLocalItem(string item, uint quantity)
        {
            // A label with no entry is skipped, and no negative or new entry is made. The
            // analytics event and InventoryUpdated still fire below.
            if (items.ContainsKey(item))
            {
                // This is uint subtraction. Removing more than is held stops at zero.
                items[item] = items[item] > quantity ? items[item] - quantity : 0;
            }

            // Трата валюты: отправляем ивент на фейсбук
            if (item == CurrencyHelper.SoftCurrency || item == CurrencyHelper.HardCurrency)
            {
                // Only soft and hard currency labels are reported. Other items are removed without
                // an analytics event.
                var eventParams = new Dictionary<string, object>() { { "CurrencyType", item } };
                // The requested quantity is reported, not the amount actually held. It is reported
                // even when the label had no local entry.
                FB.LogAppEvent("fb_mobile_spent_credits", quantity, eventParams);
            }

            ExecuteInventoryUpdatedCallback();
        }


        /// <summary>
        /// Выполнить колбэк, вызываемый после успешного любого изменения инвентаря.
        /// </summary>
        private void ExecuteInventoryUpdatedCallback()
        {
            // The null check allows the inventory to change with no subscribers.
            if (InventoryUpdated != null)
            {
                InventoryUpdated();
            }
        }
    }


    #region Flows
    /// <summary>Поток выполнения запроса инвентаря</summary>
    public class GetInventoryFlow
    {
        #region СВОйСТВА
        /// <summary>Ошибка выполнения запроса инвентаря, null - если ошибок нет</summary>
        public System.Exception GetInventoryError { get; private set; }

        /// <summary>Результат запроса</summary>
        public Inventory Inventory { get; private set; }
        #endregion


        /// <summary>Запросить инвентарь из базы</summary>
        /// <param name="profileId">ID пользователя</param>
        public IEnumerator GetInventory(string profileId)
        {
            //создаем запрос
            IRequest<Inventory> getRequest = Registry.InventoryRequestFactory.PrepareGetInventoryRequest(profileId);
            // The request is sent and awaited before either property is set. Both stay null until
            // it completes.
            yield return getRequest.Send();

            //получаем результат запроса
            if (getRequest.IsSuccessful)
                Inventory = getRequest.Result;
            else
                GetInventoryError = getRequest.Error;
        }
    }
    #endregion
}
