/*
 * Holds the three season names that season settings are compared against to choose tournament
 * artwork.
 */
namespace Selrolor.WelnoNex {
    public class TournamentSeason {
        public static readonly string WIMBLEDON_SEASON = "Wimbledon";
        public static readonly string WELNONEX_SEASON = "WelnoNex";
        public static readonly string US_OPEN_SEASON = "UsOpen";
    }
}
