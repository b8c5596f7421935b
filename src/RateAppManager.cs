/*
 * Decides whether to prompt the player to rate the app, using profile flags and a
 * games-since-last-prompt counter. A prompt appears only when the latest recorded game result is
 * true. Answering yes leads to a second popup that opens the store page and marks the app as
 * rated. Answering no leads to a feedback popup that opens a mail draft.
 */
using I2.Loc;
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class RateAppManager : MonoBehaviour
    {
        private const uint GAMES_UNTIL_SECOND_RATING = 5;
        private const string GAME_DETAIL_URL = "market://details?id={0}";
        private const string FEEDBACK_MAIL = "mailto:feedback@game.example?subject={0}";

        /// <returns>False, if the app wasn't show to the user, True otherwise</returns>
        public bool Init()
        {
            // An app that is already rated never prompts again. The first prompt needs only a
            // winning last game; later prompts also need at least 5 games since the last one. For
            // example, a counter of 4 returns false, while 5 with a win shows the popup.
            if(!UserDataManager.Instance.ProfileManager.UserProfile.RatedApp)
            {
                if(UserDataManager.Instance.ProfileManager.UserProfile.ShownRateFirstTime)
                {
                    if(UserDataManager.Instance.ProfileManager.UserProfile.GamesSinceLastRateShowing >= GAMES_UNTIL_SECOND_RATING)
                    {
                        return ShowIfLastGameWon();
                    }
                }
                else
                {
                    return ShowIfLastGameWon();
                }
            }
            return false;
        }

        private bool ShowIfLastGameWon()
        {
            if(UserDataManager.Instance.ProfileManager.UserProfile.LatestGamesResults != null)
            {
                var results = UserDataManager.Instance.ProfileManager.UserProfile.LatestGamesResults;
                // Reads the last entry as the most recent result; an empty list or a false last
                // entry shows nothing.
                if(results.Count > 0 && (bool)results[results.Count - 1] == true)
                {
                    ShowGeneralPopup();
                    return true;
                }
            }
            return false;
        }

        private void ShowGeneralPopup()
        {
            // Yes goes on to the rate popup and No to the feedback popup.
            PopupManager.Instance.ShowOptionsPopup(ScriptLocalization.RATE_APP_MESSAGE, ScriptLocalization.YES, ScriptLocalization.NO, 
                                                   ShowRatePopup, ShowFeedbackPopup, PopupManager.PopupPriority.Medium);
            // Set as soon as the popup is shown, whatever the answer, so the next prompt waits
            // another 5 games.
            UserDataManager.Instance.ProfileManager.UserProfile.ShownRateFirstTime = true;
            UserDataManager.Instance.ProfileManager.UserProfile.GamesSinceLastRateShowing = 0;
        }

        private void ShowRatePopup()
        {
            // No has no callback, so RatedApp stays false and the prompt can return later.
            PopupManager.Instance.ShowOptionsPopup(ScriptLocalization.RATE_APP_RATE_COMMENT, ScriptLocalization.YES, ScriptLocalization.NO,
                                                   GoToGamePage, null, PopupManager.PopupPriority.Medium);
        }

        private void GoToGamePage()
        {
            // The bundle identifier fills the store-details URL; RatedApp is set once the page
            // opens, whether or not a rating is left.
            Application.OpenURL(string.Format(GAME_DETAIL_URL, Application.bundleIdentifier));
            UserDataManager.Instance.ProfileManager.UserProfile.RatedApp = true;
        }

        private void ShowFeedbackPopup()
        {
            PopupManager.Instance.ShowOptionsPopup(ScriptLocalization.RATE_APP_FEEDBACK, ScriptLocalization.YES, ScriptLocalization.NO,
                                                   OpenFeedbackMail, null, PopupManager.PopupPriority.Medium);
        }

        private void OpenFeedbackMail()
        {
            // The word "Feedback" fills the subject slot of the mail template.
            Application.OpenURL(string.Format(FEEDBACK_MAIL, "Feedback"));
        }
    }
}
