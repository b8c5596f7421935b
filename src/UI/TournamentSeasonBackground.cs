/*
 * Sets the tournament screen background from the current season, read once in Start from the
 * settings manager. The season string is compared with the TournamentSeason constants using
 * ordinary case-sensitive equality, so a value such as usopen counts as unknown. If the settings
 * manager is null, nothing changes and the Image keeps its authored sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Selrolor.WelnoNex.UI {
    public class TournamentSeasonBackground : MonoBehaviour {
        [SerializeField] private Sprite welnoNexBackground;
        [SerializeField] private Sprite wimbledonBackground;
        [SerializeField] private Sprite usOpenBackground;
        [SerializeField] private Image background;

        void Awake () {
        }

        // Use this for initialization
        void Start () {
            // An empty or unknown season falls back to the WelnoNex background; the two cases log
            // different messages.
            if(UserDataManager.Instance.SettingsManager != null) {
                string season = UserDataManager.Instance.SettingsManager.GetCurrentTournamentSeason();
                if(string.IsNullOrEmpty(season)) {
                    Debug.LogWarningFormat("Empty or null current tournament season: " + season);
                    this.SetBackground(welnoNexBackground);
                } else if(season == TournamentSeason.WELNONEX_SEASON) {
                    this.SetBackground(welnoNexBackground);
                } else if(season == TournamentSeason.WIMBLEDON_SEASON) {
                    this.SetBackground(wimbledonBackground);
                } else if(season == TournamentSeason.US_OPEN_SEASON) {
                    this.SetBackground(usOpenBackground);
                } else {
                    Debug.LogErrorFormat("Unknown current tournament season: '{0}'", season);
                    this.SetBackground(welnoNexBackground);
                }
            }
        }

        /// <summary>
        /// Leaves the Image unchanged when it or the chosen sprite is unassigned, so an empty
        /// inspector slot keeps the current sprite.
        /// </summary>
        private void SetBackground(Sprite backgroundSprite) {
            if(this.background && backgroundSprite != null) {
                this.background.sprite = backgroundSprite;
            }
        }
    }
}
