/*
 * Holds one language entry's name. A selected entry shows a white background with black text, and
 * an unselected one shows white text; any unassigned reference is skipped.
 */
using Selrolor.Belvinia.Entities;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
    public class LanguageItem : MonoBehaviour
    {
        [SerializeField] TextMeshProUGUI languageNameText;
        [SerializeField] GameObject whiteBg;

        /// <summary>
        /// LanguagePopup compares this name against the chosen language to decide which entry is
        /// selected.
        /// </summary>
        public string LanguageName = string.Empty;

        void Awake()
        {

        }

        public void Init(string language_name)
        {
            LanguageName = language_name;
        }

        public void SetSelected(bool selected)
        {
            if (whiteBg)
            {
                whiteBg.SetActive(selected);
            }

            if (languageNameText)
            {
                languageNameText.color = selected ? Color.black : Color.white;
            }
        }
    }
}
