/*
 * Base for customization window sections: shows or hides its own GameObject, toggles an optional
 * notification object, and forwards category loads to a serialized scene controller.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    

    public abstract class CustomizationSection : TabbedWindow
    {
        [SerializeField]
        CustomizationSceneController customizationController;
        [SerializeField]
        GameObject notification;

        protected CustomizationSection()
        {

        }
        void Awake()
        {

        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetNotificationState(bool state)
        {
            // Unity's bool test on the object skips a notification that is unassigned or
            // destroyed.
            if (notification)
            {
                notification.SetActive(state);
            }
        }

        protected void LoadCategory(string section, bool onlyOwnedItems = true, bool onlyGenderItems = true)
        {
            // Requires customizationController to be assigned in the Inspector.
            customizationController.LoadCategory(section, onlyOwnedItems, onlyGenderItems);
        }
            
    }
}
