/*
 * The kind of match being played, passed through InOutGameExchangeLayer.GameMode.
 */
namespace Selrolor.WelnoNex
{
    public enum InGameMode
    {
        Matchmaking,
        SoloMode,
        Tournament,
        Tutorial,
        Practice
    }
}
