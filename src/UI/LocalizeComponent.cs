/*
 * Replaces the text of the TextMeshProUGUI on the same object with its localized value on Start
 * and whenever OnLanguageChanged is called, optionally changing its case.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using System;

namespace Selrolor.WelnoNex.UI
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class LocalizeComponent : MonoBehaviour
    {
        [SerializeField]
        private string key;

        [SerializeField]
        private bool ToUpperCase;
        [SerializeField]
        private bool ToLowerCase;

        private void Start()
        {
            LocalizeText();
        }

        public void OnLanguageChanged()
        {
            LocalizeText();
        }

        public void LocalizeText()
        {
            TextMeshProUGUI text = gameObject.GetComponent<TextMeshProUGUI>();

            if (String.IsNullOrEmpty(key))
            {
                // With no key set, the text's initial content becomes the key and is kept, so
                // later language changes look up that key rather than the translated text.
                key = text.text;
            }

            string value = LocalizationManager.Localize(key);

            // Upper case wins when both flags are set.
            if (ToUpperCase)
            {
                value = value.ToUpper();
            }
            else if (ToLowerCase)
            {
                value = value.ToLower();
            }

            // Turns literal backslash-n pairs in the translation into real line breaks.
            text.text = value.Replace("\\n", "\n");
        }
    }
}
