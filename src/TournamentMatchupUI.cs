/*
 * Shows one tournament pairing: two player panels, a "vs" image and a status text. Each call
 * forwards to the matching child TournamentPlayerUI or sets the text or colour directly. Every
 * field is checked before use, so a prefab can leave out any of these parts and the calls on it
 * just do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex
{
    public class TournamentMatchupUI : MonoBehaviour
    {
        [SerializeField]
        private TournamentPlayerUI leftPlayer;
        [SerializeField]
        private TournamentPlayerUI rightPlayer;
        [SerializeField]
        private Text state;
        [SerializeField]
        private Image vs;

        private void Awake()
        {
        }

        /// <summary>
        /// Tints the "vs" image and passes the same skin to both player panels, so one call
        /// recolours the whole pairing.
        /// </summary>
        public void SetSkin(TournamentSkin skin)
        {
            if (this.vs)
            {
                this.vs.color = skin.vsColor;
            }
            if (this.leftPlayer)
            {
                this.leftPlayer.SetSkin(skin);
            }
            if (this.rightPlayer)
            {
                this.rightPlayer.SetSkin(skin);
            }
        }

        public void InitLeftPlayer(WelnoNexProfileData profile)
        {
            if (this.leftPlayer)
            {
                this.leftPlayer.Init(profile);
            }
        }

        public void InitRightPlayer(WelnoNexProfileData profile)
        {
            if (this.rightPlayer)
            {
                this.rightPlayer.Init(profile);
            }
        }

        /// <summary>
        /// The side that lost gets its fade overlay and the side that won gets its win marker.
        /// Callers set each side on its own, so both sides can be marked as winners if both are
        /// called with true.
        /// </summary>
        public void SetLeftPlayerState(bool win, bool animated)
        {
            if (this.leftPlayer)
            {
                this.leftPlayer.SetState(win, animated);
            }
        }

        public void SetRightPlayerState(bool win, bool animated)
        {
            if (this.rightPlayer)
            {
                this.rightPlayer.SetState(win, animated);
            }
        }

        /// <summary>
        /// Replaces the status line as given, with no formatting; an empty string clears it.
        /// </summary>
        public void UpdateState(string stateString)
        {
            if (this.state)
            {
                this.state.text = stateString;
            }
        }
    }
}
