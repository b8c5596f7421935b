/*
 * Drives one level marker on the saga map. At Start it gets the level's info for levelIndex from
 * the data provider. It then passes the current and target status, the progression and a two-digit
 * label to the child LevelPoint. A click goes to the event handler. The handler opens the level
 * popup for normal levels, or starts the level directly when the level has a tutorial mode.
 */
namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    using DataStructures;
    using UI;
    using UnityEngine;

    /// <summary>
    /// Class for handling level point QA.
    /// </summary>
    public class LevelPointMaster : BaseMaster
    {
        /// <summary>
        /// This is the key passed to GetLevelInfo. It is read only once, in Start, so changing it
        /// through LevelIndex after Start does not refresh the marker.
        /// </summary>
        [SerializeField] private int levelIndex = 1;

        private LevelInfo levelInfo;
        private LevelPoint levelPoint;

        public int LevelIndex
        {
            get { return levelIndex; }
            set { levelIndex = value; }
        }
        
        /// <summary>
        /// Returns null when no LevelPoint was found under this object.
        /// </summary>
        public Transform PlayerMarkerTransform
        {
            get
            {
                if (levelPoint)
                {
                    return levelPoint.PlayerMarkerTransform;
                }
                    
                return null;
            }
        }
        
        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake()
        {
            // GetComponentInChildren searches this object first and then its children, and returns
            // the first LevelPoint it finds.
            levelPoint = GetComponentInChildren<LevelPoint>();
        }

        /// <summary>
        /// Start is called on the frame when a script is enabled just before
        /// any of the Update methods is called the first time.
        /// </summary>
        private void Start()
        {
            // The property result is read once into a local, so a failed lookup does not search
            // the parents again within this method.
            var dataProvider = DataProvider;
            if (dataProvider != null)
            {
                levelInfo = dataProvider.GetLevelInfo(levelIndex);
                
                if (levelInfo != null)
                {
                    if (levelPoint)
                    {
                        // The label is built from levelInfo.LevelIndex plus one with format "00".
                        // For example, index 0 gives "01", 9 gives "10", and 99 gives "100",
                        // because the format pads short numbers but does not cut long ones.
                        levelPoint.Setup(
                                levelInfo.CurrentStatus,
                                levelInfo.TargetStatus,
                                levelInfo.CurrentProgression,
                                levelInfo.TargetProgression,
                                (levelInfo.LevelIndex + 1).ToString("00"));
                    }
                    else
                    {
                        Debug.LogError("LevelPointMaster: reference to LevelPoint must be not null!", this);
                    }
                }
                else
                {
                    Debug.LogError("LevelPointMaster: Failed to get level info from data provider: " + levelIndex, this);
                }
            }
            else
            {
                Debug.LogError("LevelPointMaster: Data provider must be not null!", this);
            }
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            if (levelPoint)
            {
                levelPoint.OnClick.AddListener(OnLevelPointClickHandler);
            }
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            if (levelPoint)
            {
                levelPoint.OnClick.RemoveListener(OnLevelPointClickHandler);
            }
        }

        private void OnLevelPointClickHandler()
        {
            var eventHandler = EventHandler;
            if (eventHandler != null)
            {
                // levelInfo is still null if the click comes before Start, or if the provider
                // lookup failed. In that case the click only logs an error.
                if (levelInfo != null)
                {
                    // Only InGameTutorialMode.None opens the level popup. Any other tutorial mode
                    // skips the popup and plays the level directly.
                    if (levelInfo.tutorialMode == InGameTutorialMode.None)
                    {
                        eventHandler.OpenLevelPopup(levelInfo);
                    }
                    else
                    {
                        EventHandler.PlayLevel(levelInfo);
                    }
                }
                else
                {
                    Debug.LogError("LevelPointMaster: Failed to get level info from data provider: " + levelIndex, this);
                }
            }
            else
            {
                Debug.LogError("LevelPointMaster: Event handler must be not null!", this);
            }
        }
    }
}
