namespace Selrolor.WelnoNex
{
    // State of one tournament bracket matchup.
    public enum MatchupState
    {
        Waiting,
        WaitingToPlay,
        InProgressAI,
        Playing,
        Completed,
    }
}
