/*
 * Looks up currency icon sprites from Resources, accepting only the soft and hard currency names
 * and preferring a size-specific sprite over a generic one.
 */
namespace Selrolor.WelnoNex
{
    using UnityEngine;

    public static class CurrencyHelper
    {
        public enum CurrencyIconSize { Huge, Big, Medium, Small, Tiny } 
        public static readonly string SoftCurrency = "SoftCurrency";
        public static readonly string HardCurrency = "HardCurrency";
        private static readonly string CurrencyIconsPath = "CurrencyIcons/";

        public static bool GetCurrencyIcon(string currency, CurrencyIconSize size, out Sprite currencySprite)
        {
            if (currency != SoftCurrency && currency != HardCurrency)
            {
                currencySprite = null;
                return false;
            }

            // The path joins folder, currency and size name, e.g. SoftCurrency with Big loads
            // CurrencyIcons/SoftCurrencyBig, falling back to CurrencyIcons/SoftCurrency; true only
            // when a sprite was found.
            currencySprite = Resources.Load<Sprite>(CurrencyIconsPath + currency + size.ToString());
            if (currencySprite == null)
            {
                currencySprite = Resources.Load<Sprite>(CurrencyIconsPath + currency);
            }

            return currencySprite != null;
        }
    }
}
