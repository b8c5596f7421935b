/*
 * Sets the tournament logo and the game logo from the current season, read once in Start from the
 * settings manager. A null settings manager leaves both logos as authored, and the comparison is
 * case-sensitive equality with the TournamentSeason constants.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Selrolor.WelnoNex.UI {
    public class TournamentSeasonLogo : MonoBehaviour {
        [SerializeField] private Sprite welnoNexLogo;
        [SerializeField] private Sprite welnoNexGameLogo;
        [SerializeField] private Sprite wimbledonLogo;
        [SerializeField] private Sprite wimbledonGameLogo;
        [SerializeField] private Image logo;
        [SerializeField] private Image gameLogo;
        
        void Awake () {
        }

        // Use this for initialization
        void Start () {
            if(UserDataManager.Instance.SettingsManager != null) {
                string season = UserDataManager.Instance.SettingsManager.GetCurrentTournamentSeason();
                // Wimbledon is the only season with its own logos; every other value, US Open
                // included, uses the WelnoNex logos.
                if(season == TournamentSeason.WIMBLEDON_SEASON) {
                    this.SetLogo(wimbledonLogo);
                    this.SetGameLogo(wimbledonGameLogo);
                } else {
                    this.SetLogo(welnoNexLogo);
                    this.SetGameLogo(welnoNexGameLogo);
                }
            }
        }

        /// <summary>
        /// Each setter changes its Image only when both the Image and the sprite are assigned, so
        /// the two logos are updated or skipped independently.
        /// </summary>
        private void SetLogo(Sprite logoSprite) {
            if(this.logo && logoSprite != null) {
                this.logo.sprite = logoSprite;
            }
        }

        private void SetGameLogo(Sprite gameLogoSprite) {
            if(this.gameLogo && gameLogoSprite != null) {
                this.gameLogo.sprite = gameLogoSprite;
            }
        }
    }
}
