/*
 * Styles a tab by switching its background image and label between active and inactive colors set
 * in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
    public class WindowTabElement : TabElement
    {
        [SerializeField]
        private Image tabImage;

        [SerializeField]
        private TextMeshProUGUI text;

        [SerializeField]
        private Color activeColor;

        [SerializeField]
        private Color inactiveColor;

        [SerializeField]
        private Color activeTextColor;

        [SerializeField]
        private Color inactiveTextColor;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void SetTabState(bool highlighted)
        {
            if (highlighted)
            {
                tabImage.color = activeColor;
                text.color = activeTextColor;
            }
            else
            {
                tabImage.color = inactiveColor;
                text.color = inactiveTextColor;
            }
        }

        /// <summary>
        /// Returns the inactive color whatever the highlight, so that is the color TabbedWindow
        /// hands to SwitchedTab; both customization sections ignore it.
        /// </summary>
        public override Color GetTabColor()
        {
            return inactiveColor;
        }
    }
}
