namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Stored as an integer in the profile. An achievement with no saved state reads as 0, which
    /// is both Uninitiated and Locked, so it can still be unlocked.
    /// </summary>
    public enum WelnoNexAchievementState
    {
        Locked = 0,
        Uninitiated = Locked,
        Unlocked = 1,
        Claimed = 2
    }
}
