/*
 * Base for a tab button: a click reports the tab's TabNumber through TabClicked, and subclasses
 * supply highlight styling and a color for the owning window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public abstract class TabElement : MonoBehaviour
    {
        [SerializeField]
        private Button button;

        public System.Action<int> TabClicked;

        /// <summary>
        /// Set by TabbedWindow to the tab's enum value, not its array index.
        /// </summary>
        public int TabNumber { get; set; }

        protected virtual void Awake() { }

        protected virtual void Start()
        {
            button.onClick.AddListener(ClickedTab);
        }

        protected virtual void OnDestroy()
        {
            button.onClick.RemoveListener(ClickedTab);
        }

        public abstract void SetTabState(bool highlighted);

        public abstract Color GetTabColor();

        private void ClickedTab()
        {
            if (TabClicked != null)
            {
                TabClicked(TabNumber);
            }
        }
    }
}
