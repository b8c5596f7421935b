/*
 * Click handler that takes the player to the customization scene. It plays the button sound, hides
 * the bottom information bar if one is assigned, and loads the scene. When a GroupSlider instance
 * exists, the load waits for its slide-out.
 */
using System.CodeDom.Compiler;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    [RequireComponent(typeof(UnityEngine.UI.Button))]
    public class CustomizationButton : MonoBehaviour
    {
        [SerializeField] private InformationBarsController informationBars;
        
        // Use this for initialization
        void Start()
        {
            GetComponent<UnityEngine.UI.Button>().onClick.AddListener(GoToCustomization);
        }

        void GoToCustomization()
        {
            MasterAudioHelper.PlayButtonSound();

            if (informationBars != null)
            {
                informationBars.HideBottomBar(false);
            }

            if (GroupSlider.Instance != null)
            {
                // LoadCustomization is passed as the slide-out callback, so the scene change waits
                // for the animation to finish.
                GroupSlider.Instance.SlideOut(LoadCustomization);
            }
            else
            {
                LoadCustomization();
            }
        }

        void LoadCustomization()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameCustomizationScene);
        }
    }
}
