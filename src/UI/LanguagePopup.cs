/*
 * Lets the player pick a display language from items already placed under content. Showing the
 * popup activates it, registers its hide as a back action, collects the LanguageItem from each
 * child and highlights the current language. ToggleLanguage records a choice and updates the
 * highlight. Confirming applies the choice to LocalizationManager and closes the popup; closing
 * pops the registered back action before hiding.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LanguagePopup : MonoBehaviour
    {
        [SerializeField] Button closeButton;
        [SerializeField] Transform content;
        [SerializeField] Button confirmButton;
        [SerializeField] Transform languageItemPrefab;

        string selectedLanguageName;
        List<LanguageItem> languageItems = new List<LanguageItem>();

        void Start()
        {

        }

        void OnEnable()
        {
            if (closeButton)
            {
                closeButton.onClick.AddListener(ClosePopup);
            }

            if (confirmButton)
            {
                confirmButton.onClick.AddListener(ConfirmLanguage);
            }
        }

        void OnDisable()
        {
            if (closeButton)
            {
                closeButton.onClick.RemoveListener(ClosePopup);
            }

            if (confirmButton)
            {
                confirmButton.onClick.RemoveListener(ConfirmLanguage);
            }
        }

        public void ShowLanguagesPopup()
        {
            gameObject.SetActive(true);

            if (BackButtonManager.Instance)
            {
                BackButtonManager.Instance.AddSubBackAction(HideLanguagesPopup);
            }

            // The list is rebuilt on every show, so it reflects whatever children content holds at
            // that moment.
            languageItems.Clear();

            foreach (Transform t in content)
            {
                languageItems.Add(t.GetComponent<LanguageItem>());
            }

            ToggleLanguage(LocalizationManager.CurrentLanguage);
        }

        public void HideLanguagesPopup()
        {
            gameObject.SetActive(false);
        }

        void ClosePopup()
        {
            MasterAudioHelper.PlayButtonSound();

            if (BackButtonManager.Instance)
            {
                // Removing the entry added in ShowLanguagesPopup keeps a stale hide action from
                // staying on the back stack after the popup closes.
                BackButtonManager.Instance.RemoveLastAction();
            }

            HideLanguagesPopup();
        }

        public void ToggleLanguage(string language_name)
        {
            selectedLanguageName = language_name;

            foreach (LanguageItem i in languageItems)
            {
                i.SetSelected(i.LanguageName == language_name);
            }
        }

        void ConfirmLanguage()
        {
            MasterAudioHelper.PlayButtonSound();
            // Only the last toggled name is applied; if nothing was toggled since showing, this
            // reapplies the language that was current when the popup opened.
            LocalizationManager.CurrentLanguage = selectedLanguageName;

            if (BackButtonManager.Instance)
            {
                // With a manager present, the popup closes through its last registered back
                // action, which ShowLanguagesPopup set to the hide; without a manager it hides
                // directly.
                BackButtonManager.Instance.UseLastAction();
            }
            else
            {
                HideLanguagesPopup();
            }
        }
    }
}
