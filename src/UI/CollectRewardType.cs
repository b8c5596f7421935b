namespace Selrolor.WelnoNex.UI
{
    // How CollectRewardPopup grants its reward on collect.
    public enum CollectRewardType
    {
        Local,              // added to the local inventory copy only
        LocalAndBelvinia,   // added through the server
        Leaderboard,        // already granted by the leaderboard reward; nothing to add
    }
}
