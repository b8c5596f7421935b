/*
 * On every enable, the Button cached in Awake is made interactable only when IsPvpUnlocked.Check()
 * returns true.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex
{
    public class PlayButtonLocker : MonoBehaviour
    {
        private Button button;
    
        public PlayButtonLocker() {}

        void Awake()
        {
            this.button = this.GetComponent<Button>();
        }
        
        void OnEnable()
        {
            // Skips the update when this GameObject has no Button.
            if (this.button)
            {
                this.button.interactable = IsPvpUnlocked.Check();
            }
        }
    }
}
