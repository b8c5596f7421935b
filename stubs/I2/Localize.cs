// Stand-in for I2 Localization (runtime): components that put a term's translation, with parameters, into a text.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        [SerializeField]
        private string mTerm = "";

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary ?? "";
            OnLocalize();
        }

        private void OnEnable()
        {
            LocalizationManager.liveComponents.Add(this);
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.liveComponents.Remove(this);
        }

        /// <summary>
        /// This stub takes no Force flag and re-applies on every call, even when disabled or the
        /// language is unchanged, unlike I2, which skips those cases unless forced.
        /// </summary>
        public void OnLocalize()
        {
            TMP_Text tmp = GetComponent<TMP_Text>();
            Text uiText = tmp == null ? GetComponent<Text>() : null;
            if (string.IsNullOrEmpty(mTerm))
            {
                mTerm = tmp != null ? tmp.text : uiText != null ? uiText.text : "";
            }
            if (string.IsNullOrEmpty(mTerm))
            {
                return;
            }
            string value = LocalizationManager.GetTermTranslation(mTerm);
            foreach (LocalizationParamsManager p in GetComponents<LocalizationParamsManager>())
            {
                value = p.Apply(value);
            }
            if (tmp != null)
            {
                tmp.text = value;
            }
            else if (uiText != null)
            {
                uiText.text = value;
            }
        }
    }

    public class LocalizationParamsManager : MonoBehaviour
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        public void SetParameterValue(string ParamName, string ParamValue, bool localize = true)
        {
            parameters[ParamName] = ParamValue;
            Localize target = localize ? GetComponent<Localize>() : null;
            if (target != null)
            {
                target.OnLocalize();
            }
        }

        internal string Apply(string text)
        {
            foreach (KeyValuePair<string, string> p in parameters)
            {
                text = text.Replace("{[" + p.Key + "]}", p.Value);
            }
            return text;
        }
    }
}
