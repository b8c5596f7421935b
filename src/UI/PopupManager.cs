/*
 * Keeps one instance across scenes that creates popups from prefabs and lists them in shownPopups
 * from bottom to top. It reorders their transforms as siblings, so for children of the same parent
 * the list order is the drawing order. Every show method goes through the private Show. Show hooks
 * BasePopup destruction, so the list and the loading popup field forget a destroyed popup, and
 * then calls Place to insert it by priority. A popup without a BasePopup counts as Medium and
 * leaves the list only when Place prunes destroyed entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// Shows the popups of the game over every scene; a popup of a higher priority is drawn above
    /// those of a lower one, and popups of the same priority stack in the order they were opened.
    /// </summary>
    public class PopupManager : MonoBehaviour
    {
        public enum PopupPriority
        {
            Low,
            Medium,
            High
        }

        /// <summary>
        /// Set by the first instance to wake. Any later instance destroys its own object, so the
        /// first one stays across scene loads.
        /// </summary>
        public static PopupManager Instance;

        [SerializeField] private LoadingPopup loadingPopupPrefab;
        [SerializeField] private MessagePopup messagePopupPrefab;
        [SerializeField] private OptionsPopup optionsPopupPrefab;
        [SerializeField] private CollectRewardPopup collectRewardPopupPrefab;
        [SerializeField] private CollectClanRewardPopup collectClanRewardPopupPrefab;
        [SerializeField] private RacketRewardPopup racketRewardPopupPrefab;
        [SerializeField] private GachaBagDiscountPopup bagDiscountPopupPrefab;
        [SerializeField] private ConfettiController confettiPrefab;

        /// <summary>
        /// Popups ordered from lowest to highest in drawing order. Destroyed entries may linger
        /// until the next Place removes them.
        /// </summary>
        private readonly List<Transform> shownPopups = new List<Transform>();
        private LoadingPopup loadingPopup;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void ShowLoadingPopup(PopupPriority priority = PopupPriority.Medium)
        {
            // One loading overlay at a time; asking again only moves it to the new priority.
            if (loadingPopup == null)
            {
                loadingPopup = Show(loadingPopupPrefab, priority);
            }
            else
            {
                Place(loadingPopup.transform, priority);
            }
        }

        public void HideLoadingPopup()
        {
            if (loadingPopup != null)
            {
                loadingPopup.DestroyPopup();
                // The field is cleared at once, so a ShowLoadingPopup right after this creates a
                // new overlay instead of reusing the destroyed one.
                loadingPopup = null;
            }
        }

        public MessagePopup ShowMessagePopup(string title, string message, string buttonText, PopupPriority priority = PopupPriority.Medium, Action callback = null)
        {
            var popup = Show(messagePopupPrefab, priority);
            popup.Init(title, message, buttonText, callback);
            return popup;
        }

        public OptionsPopup ShowOptionsPopup(string message, string positiveText, string negativeText, Action positiveCallback, Action negativeCallback, PopupPriority priority)
        {
            var popup = Show(optionsPopupPrefab, priority);
            popup.Init(message, positiveText, negativeText, positiveCallback, negativeCallback);
            return popup;
        }

        public CollectRewardPopup ShowCollectRewardPopup(KeyValuePair<string, uint> reward, string message, CollectRewardType rewardType, PopupPriority priority, Action callback)
        {
            var popup = Show(collectRewardPopupPrefab, priority);
            popup.Init(reward, message, rewardType, callback);
            return popup;
        }

        public CollectClanRewardPopup ShowCollectClanRewardPopup(GachaBagData bag, PopupPriority priority, Action callback)
        {
            var popup = Show(collectClanRewardPopupPrefab, priority);
            popup.Init(bag, callback);
            return popup;
        }

        public RacketRewardPopup ShowRacketRewardPopup(RacketData racket, bool allowClose, string buttonText, PopupPriority priority = PopupPriority.Medium, Action callback = null)
        {
            var popup = Show(racketRewardPopupPrefab, priority);
            popup.Init(racket, allowClose, buttonText, callback);
            return popup;
        }

        public GachaBagDiscountPopup ShowBagDiscountPopup(GachaBagData bag, PopupPriority priority, Action callback)
        {
            var popup = Show(bagDiscountPopupPrefab, priority);
            popup.Init(bag, callback);
            return popup;
        }

        public T ShowCustomPopup<T>(T prefab, PopupPriority priority = PopupPriority.Medium) where T : Component
        {
            // A screen's own popup opens on that scene's canvas, among the objects it works with.
            Canvas canvas = Array.Find(FindObjectsOfType<Canvas>(), c => c.transform.parent == null && c.transform != transform);
            // Candidates are root canvases other than the manager's own, and Array.Find takes the
            // first one. With none found, the popup goes under the manager. SetAsLastSibling
            // orders siblings only within one parent, so a popup under a scene canvas is ordered
            // among that canvas's children.
            return Show(prefab, priority, canvas != null ? canvas.transform : null);
        }

        public void ShowConfetti()
        {
            // Confetti is kept out of shownPopups. Each later Place moves the listed popups to the
            // end, which leaves the confetti under every popup placed after it.
            Instantiate(confettiPrefab, transform).gameObject.SetActive(true);
        }

        private T Show<T>(T prefab, PopupPriority priority, Transform parent = null) where T : Component
        {
            T popup = Instantiate(prefab, parent != null ? parent : transform);
            var basePopup = popup.GetComponent<BasePopup>();
            if (basePopup != null)
            {
                // The subscription is what lets OnPopupDestroyed drop the popup from the list and
                // from the loading popup field.
                basePopup.DestroyCallback += OnPopupDestroyed;
            }
            Place(popup.transform, priority);
            // The popup is activated only after it is placed, which also covers a prefab stored
            // inactive.
            popup.gameObject.SetActive(true);
            return popup;
        }

        private void Place(Transform popup, PopupPriority priority)
        {
            // Removing the popup first lets Place re-place one that is already shown, as
            // ShowLoadingPopup does, without leaving a duplicate entry.
            shownPopups.RemoveAll(p => p == null || p == popup);
            var basePopup = popup.GetComponent<BasePopup>();
            if (basePopup != null)
            {
                basePopup.Priority = priority;
            }
            // Goes above every popup of the same or a lower priority, below those of a higher one.
            int index = shownPopups.FindIndex(p => PriorityOf(p) > priority);
            // Example: the list holds Low, Medium, High and a new Medium arrives. FindIndex
            // returns 2, the High, so the new popup is inserted at 2, above the old Medium and
            // below the High. With no higher priority shown, FindIndex gives -1 and the popup goes
            // to the end.
            shownPopups.Insert(index < 0 ? shownPopups.Count : index, popup);
            // Each entry in turn becomes the last sibling, so the final sibling order follows the
            // list. Children outside the list end up beneath every listed popup.
            for (int i = 0; i < shownPopups.Count; i++)
            {
                shownPopups[i].SetAsLastSibling();
            }
        }

        private static PopupPriority PriorityOf(Transform popup)
        {
            var basePopup = popup.GetComponent<BasePopup>();
            // Without a BasePopup there is no stored priority, so Medium is assumed when
            // comparing.
            return basePopup != null ? basePopup.Priority : PopupPriority.Medium;
        }

        private void OnPopupDestroyed(BasePopup popup)
        {
            // Removing an entry that Place has already pruned does nothing.
            shownPopups.Remove(popup.transform);
            if (popup == loadingPopup)
            {
                loadingPopup = null;
            }
        }
    }
}
