/*
 * Runs the level details popup. Setup stores the level info, plays the appear tween, fills the
 * LevelPointPopup view and registers HidePopup as a back button action. Play sends the stored
 * level to the event handler. Close plays a sound, removes the back action and hides the popup.
 * HidePopup notifies BasePopup, plays a short exit tween and destroys the GameObject when the
 * tween ends. PlayLevel does nothing useful until Setup has stored a level.
 */
namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    using System;
    using UI;
    using UnityEngine;
    using DataStructures;
    using Selrolor.WelnoNex.UI;
    using DG.Tweening;
    
    /// <summary>
    /// Class for handling level point popup.
    /// </summary>
    [RequireComponent(typeof(LevelPointPopup), typeof(BasePopup))]
    public class LevelPointPopupMaster : BaseMaster
    {
        private BasePopup basePopup;
        private LevelPointPopup levelPointPopup;
        private LevelInfo levelInfo;

        /// <summary>
        /// The CanvasGroup is not covered by RequireComponent, so it may be null. In that case the
        /// fade and the input lock in HidePopup are skipped.
        /// </summary>
        private CanvasGroup canvasGroup;

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake()
        {
            basePopup = GetComponent<BasePopup>();
            levelPointPopup = GetComponent<LevelPointPopup>();
            canvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            if (levelPointPopup != null)
            {
                levelPointPopup.OnPlayClick.AddListener(PlayLevel);
                levelPointPopup.OnCloseClick.AddListener(ClosePopup);
            }
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            if (levelPointPopup != null)
            {
                levelPointPopup.OnPlayClick.RemoveListener(PlayLevel);
                levelPointPopup.OnCloseClick.RemoveListener(ClosePopup);
            }
        }

        /// <summary>
        /// Setups the level point popup.
        /// </summary>
        public void Setup(LevelInfo levelInfo, DateTime currentTime, string playerName, Sprite playerAvatar)
        {
            this.levelInfo = levelInfo;
            
            // appear animation
            transform.localScale = Vector2.zero;
            // The scale tween and the rotation tween run together for 0.5 s. The popup grows from
            // zero to full size while rotating to an absolute tilt of -7 degrees around Z.
            transform.DOScale(Vector2.one, 0.5f).SetEase(Ease.OutSine);
            transform.DOLocalRotate(new Vector3(0f, 0f, -7f), 0.5f).SetEase(Ease.OutSine);
            
            if (levelPointPopup != null)
            {
                levelPointPopup.Setup(levelInfo, currentTime, playerName, playerAvatar);
            }
            else
            {
                Debug.LogError("levelPointPopup reference must be not null!", this);
            }
            
            // Each Setup call adds one more back action, and ClosePopup removes one of them.
            BackButtonManager.Instance.AddSubBackAction(HidePopup, false);
        }

        /// <summary>
        /// This function is called when player clicks Play button.
        /// </summary>
        private void PlayLevel()
        {
            if (EventHandler != null)
            {
                // levelInfo is set only by Setup. A Play click before Setup logs an error instead
                // of starting a level.
                if (levelInfo != null)
                {
                    EventHandler.PlayLevel(levelInfo);
                }
                else
                {
                    Debug.LogError("LevelInfo must be not null", this);
                }
            }
            else
            {
                Debug.LogError("Event handler must be not null!", this);
            }
        }

        /// <summary>
        /// This function is called when player presses X button.
        /// </summary>
        private void ClosePopup()
        {
            MasterAudioHelper.PlayButtonSound();
            // This pairs with the AddSubBackAction made in Setup, because closing with the X
            // button does not go through the back button.
            BackButtonManager.Instance.RemoveLastAction();
            HidePopup();
        }

        private void HidePopup()
        {
            if (basePopup != null)
            {
                // BasePopup is notified before the exit animation starts, not when the object is
                // destroyed.
                basePopup.NotifyDestroy();
                var sequence = DOTween.Sequence();
                // The exit tweens are joined, so they all run at once for 0.25 s. The popup scales
                // to 1.1, turns a further -1 degree relative to its current tilt, and, when a
                // CanvasGroup exists, fades to zero alpha.
                sequence.Append(transform.DOScale(new Vector2(1.1f, 1.1f), 0.25f));
                sequence.Join(transform.DORotate(new Vector3(0f, 0f, -1f), 0.25f).SetRelative());
                if (canvasGroup)
                {
                    sequence.Join(canvasGroup.DOFade(0f, 0.25f));
                    // Interaction is turned off immediately rather than at the end of the fade, so
                    // the buttons cannot be clicked while the popup disappears.
                    canvasGroup.interactable = false;
                }
                // The GameObject is destroyed only after every joined tween has finished.
                sequence.OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            }
        }
    }
}
