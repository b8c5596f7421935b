/*
 * Reads the device's country code through an Android plugin and returns it as a two-letter
 * lowercase locale. It falls back to DEFAULT_LOCALE when the call throws or the result is not
 * exactly two letters from a to z.
 */
using Selrolor.Belvinia.Entities;
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public static class LocaleHelper
    {
        public const string DEFAULT_LOCALE = "pl";

        public static string GetLocale()
        {
            string locale = DEFAULT_LOCALE;
            try
            {
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); // fqcn of a player class
                var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                var geocountryClass = new AndroidJavaClass("com.puzzlesoccer.getcountry.GetCountryActivity");
                // Any failure in these Java calls, including a null result reaching ToString, is
                // caught below and leaves the default in place.
                locale = geocountryClass.CallStatic<string>("GetCountry", new object[] { currentActivity }).ToString();
            }
            catch (Exception e) { Debug.LogError(e.Message); }
            // Example: "DE" becomes "de" and passes, while "USA" or "1a" fail the check and return
            // "pl".
            locale = locale.ToLower();
            if (!IsLocaleCorrect(locale))
            {
                locale = DEFAULT_LOCALE;
            }
            return locale;
        }

        /// <summary>
        /// Only ASCII lowercase letters pass, so this check must run after ToLower.
        /// </summary>
        private static bool IsLocaleCorrect(string locale)
        {
            if (locale.Length != 2)
            {
                return false;
            }
            foreach (char current in locale)
            {
                if (current < 'a' || current > 'z')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
