/*
 * Creates one card per configured tournament, passes each to the scroll, then sets the scroll up
 * once all cards are in. The back button is sent to the previous scene.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// Builds the tournament carousel, one card for each tournament of the Tournaments config.
    /// </summary>
    public class TournamentSelectionSceneController : MonoBehaviour
    {
        [SerializeField] private Transform tournamentCard;
        [SerializeField] private LevelSelectionScroll levelScroll;

        private void Start()
        {
            foreach (TournamentData tournament in UserDataManager.Instance.ResourcesManager.TournamentsConfig.Tournaments)
            {
                // The prefab's root must carry a TournamentSelectionCard; otherwise GetComponent
                // gives null and Init throws.
                var card = Instantiate(tournamentCard).GetComponent<TournamentSelectionCard>();
                card.Init(tournament);
                levelScroll.AddCard(card);
            }

            levelScroll.SetupScroll();

            BackButtonManager.Instance.SetBaseBackAction(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
