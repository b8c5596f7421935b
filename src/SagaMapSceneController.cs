/*
 * Sets up the saga map scene on start: hides the top information bar when one is assigned and
 * makes the base back action return to the previous scene.
 */
using Selrolor.Belvinia.Logging;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class SagaMapSceneController : MonoBehaviour
    {
        [SerializeField] UI.InformationBarsController informationBars;

        void Awake()
        {
        }

        void Start()
        {
            if (informationBars)
            {
                informationBars.HideTopBar(true);
            }

            BackButtonManager.Instance.SetBaseBackAction(GoBack);
        }

        void GoBack()
        {
            WelnoNexSceneManager.LoadPreviousScene();
        }
    }
}
