/*
 * Shows a picture and its title in a popup whose visibility is driven by the Animator bool
 * "IsShown". Show fills the title and sprite and sets the bool true. Hide sets it false. While the
 * popup is shown, any key or mouse button press in a frame hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.WelnoNex.SagaMap.UI
{

    public class PicturePointPopup : MonoBehaviour
    {
        [SerializeField] private Image uiPictureImage;
        [SerializeField] private TextMeshProUGUI uiTitleText;
        [SerializeField] private Animator animator;
        private bool isShown;
        /// <summary>
        /// The hash is computed once per instance, so SetBool does not hash the string on each
        /// call. It must match the parameter name in the Animator controller.
        /// </summary>
        private readonly int isShownAnimatorHash = Animator.StringToHash("IsShown");

        private void Awake()
        {

        }


        public void Show(Sprite image, string localizedTitle)
        {
            // A Show call while the popup is already visible returns here, so the open popup's
            // picture and title are not replaced.
            if (isShown)
            {
                return;
            }

            if (uiTitleText)
            {
                uiTitleText.text = localizedTitle;
            }
            
            if (uiPictureImage)
            {
                uiPictureImage.sprite = image;
            }

            if (animator)
            {
                animator.SetBool(isShownAnimatorHash, true);
            }
            
            isShown = true;
        }

        public void Hide()
        {
            if (!isShown)
            {
                return;
            }

            if (animator)
            {
                animator.SetBool(isShownAnimatorHash, false);
            }

            isShown = false;
        }

        public void Update()
        {
            if (isShown)
            {
                // Input.anyKeyDown is true only in the frame a key or mouse button goes down, so
                // holding a key does not count again.
                if (Input.anyKeyDown)
                {
                    Hide();
                }
            }
        }
    }
}
