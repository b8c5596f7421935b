using Selrolor.WelnoNex.BelviniaServices;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// The game's inventory; the two currencies are read from the loaded items.
    /// </summary>
    public class WelnoNexInventoryManager : InventoryManager
    {
        public uint SoftCurrency
        {
            get { return GetItemQuantity(CurrencyHelper.SoftCurrency); }
        }

        public uint HardCurrency
        {
            get { return GetItemQuantity(CurrencyHelper.HardCurrency); }
        }

        public void RemoveLocalItem(string item)
        {
            RemoveLocalItem(item, 1);
        }
    }
}
