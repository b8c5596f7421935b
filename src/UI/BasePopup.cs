/*
 * Base for popups: DestroyPopup first invokes DestroyCallback with this popup, if one is set, and
 * then destroys its GameObject.
 */
using I2.Loc;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class BasePopup : MonoBehaviour
    {
        public PopupManager.PopupPriority Priority { get; set; }
        
        public System.Action<BasePopup> DestroyCallback;

        public virtual void DestroyPopup()
        {
            NotifyDestroy();
            Destroy(gameObject);
        }
        
        public void NotifyDestroy()
        {
            DestroyCallback?.Invoke(this);
        }
    }
}
