namespace Selrolor.WelnoNex.UI.Stamina
{
    /// <summary>
    /// A character whose stamina a stamina bar shows.
    /// </summary>
    public interface IStaminaPointsProvider
    {
        float StaminaPointsMax { get; }
        float StaminaPointsCur { get; }
    }
}
