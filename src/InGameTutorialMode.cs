namespace Selrolor.WelnoNex
{
    /// <summary>
    /// The tutorial part a match plays; None for a normal match.
    /// </summary>
    public enum InGameTutorialMode
    {
        None,
        FirstPart,
        SecondPart,
        FourthPart
    }
}
