/*
 * Adds two visuals to the base item's selection state: a marker shown while equipped and an equip
 * button shown otherwise.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class CustomizationItem : CustomizationItemBase
    {
        [SerializeField]
        private GameObject selected;

        [SerializeField]
        private GameObject equipButton;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void SetSelectedState(bool state)
        {
            base.SetSelectedState(state);

            // Either reference may be left unassigned and is then skipped.
            if (selected) selected.SetActive(state);
            if (equipButton) equipButton.SetActive(!state);
        }
    }
}
