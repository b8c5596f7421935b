namespace Selrolor.WelnoNex.Character
{
    /// <summary>
    /// One per state component of GameCharacter; exactly one of them is enabled at a time.
    /// </summary>
    public enum GameCharacterStateType
    {
        None,
        Serving,
        Movement,
        Defense,
        Preparing,
        Reaction,
        Hit
    }
}
