/*
 * On start, if the tutorial's first part is not marked completed, this takes level 0 from the data
 * provider and passes it to the event handler's PlayLevel, which sends a new player straight into
 * that level.
 */
using Selrolor.WelnoNex.SagaMap;
using Selrolor.WelnoNex.Tutorial;
using UnityEngine;

public class FtueGoToFirstLevel : MonoBehaviour
{
    [SerializeField]
    private SagaMapBelviniaDataProvider dataProvider;

    [SerializeField]
    private SagaMapWelnoNexEventHandler eventHandler;

    private void Awake()
    {
    }

    private void Start()
    {
        RGTutorial_PlayerPrefs.RefreshCachedValues();
        if (RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted() == false)
        {
            var levelInfo = dataProvider.GetLevelInfo(0);

            if (levelInfo && eventHandler != null)
            {
                eventHandler.PlayLevel(levelInfo);
            }
        }
    }
}
