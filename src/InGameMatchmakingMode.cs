/*
 * Sets how the next match is arranged; held in InOutGameExchangeLayer.MatchmakingMode.
 */
namespace Selrolor.WelnoNex
{
    public enum InGameMatchmakingMode
    {
        None,
        Offline_VersusAI,
        OnlinePVP_JoinOrCreate,
        OnlinePVP_Create
    }
}
