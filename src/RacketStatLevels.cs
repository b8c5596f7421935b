namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Racket power and accuracy, stored as integers in the racket item's properties.
    /// </summary>
    public enum RacketStatLevels
    {
        VeryLow,
        Low,
        Medium,
        High,
        VeryHigh
    }
}
