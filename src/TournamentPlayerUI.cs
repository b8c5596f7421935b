/*
 * Draws one tournament player: level, name, avatar, ring and name colours, and a win or lose
 * marker. Init stores the profile and fills the texts and avatar. If the profile has no picture
 * but has a Facebook id, it asks FacebookManager for one. The success callback writes the sprite
 * back into that same profile object, so later users of the profile get it without a new request.
 * It then redraws the avatar. SetState can be called any time after the fields are assigned and
 * does not depend on Init.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.WelnoNex
{
    public class TournamentPlayerUI : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI level;
        [SerializeField]
        private Text playerName;
        [SerializeField]
        private Image avatar;
        [SerializeField]
        private Image loserFade;
        [SerializeField]
        private GameObject winIndicator;
        [SerializeField]
        private Image coloredRing;
        [SerializeField]
        private Image nameBackground;
        /// <summary>
        /// Not read or written by any of the code here.
        /// </summary>
        private bool finished;
        /// <summary>
        /// Kept so the picture callback, which comes later, knows which profile to store the loaded
        /// sprite in.
        /// </summary>
        private WelnoNexProfileData profile;

        private void Awake()
        {
        }

        public void SetSkin(TournamentSkin skin)
        {
            if (this.coloredRing)
            {
                this.coloredRing.color = skin.ringColor;
            }
            if (this.nameBackground)
            {
                this.nameBackground.color = skin.nameColor;
            }
        }

        public void Init(WelnoNexProfileData profile)
        {
            this.profile = profile;
            if (this.level)
            {
                this.level.text = profile.GetCurrentLevel().ToString();
            }
            if (this.playerName)
            {
                this.playerName.text = profile.Name;
            }
            // Runs before the remote request, so a picture already on the profile is shown at once
            // and no request is made.
            this.UpdateAvatar();
            if (profile.FacebookPicture == null && !(profile.FacebookId == null))
            {
                FacebookManager.GetAnyUserPicture(profile.FacebookId, this.OnRemoteUserpicLoaded, this.OnRemoteUserpicLoadingFailed);
            }
        }

        /// <summary>
        /// With animated false only the active flags change, and the overlay colour and marker
        /// scale stay as they were. With animated true the loser overlay starts fully clear and
        /// fades to 75% black over one second. The win marker grows from zero to full size over one
        /// second with an overshoot, since OutBack goes slightly past the end value before
        /// settling.
        /// </summary>
        public void SetState(bool win, bool animated)
        {
            if (this.loserFade)
            {
                if (animated)
                {
                    this.loserFade.color = new Color(0f, 0f, 0f, 0f);
                    this.loserFade.DOFade(0.75f, 1f);
                }
                // The fade is started even when win is true, but the overlay is then hidden, so
                // only the losing side shows it.
                this.loserFade.gameObject.SetActive(!win);
            }
            if (this.winIndicator)
            {
                if (animated)
                {
                    this.winIndicator.transform.localScale = Vector3.zero;
                    this.winIndicator.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
                }
                this.winIndicator.SetActive(win);
            }
        }

        private void UpdateAvatar()
        {
            // If there is no picture the avatar keeps whatever sprite the prefab already had.
            if (this.avatar && this.profile != null && this.profile.FacebookPicture != null)
            {
                this.avatar.sprite = this.profile.FacebookPicture;
            }
        }

        private void OnRemoteUserpicLoaded(Sprite sprite)
        {
            if (this.profile != null)
            {
                this.profile.FacebookPicture = sprite;
                this.UpdateAvatar();
            }
        }

        /// <summary>
        /// On failure the panel keeps its current avatar and only an error is logged; no retry is
        /// made.
        /// </summary>
        private void OnRemoteUserpicLoadingFailed(string error)
        {
            Debug.LogError("OpponentProfileFetcher.OnRemoteUserpicLoadingFailed: " + error);
        }
    }
}
