namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Parsed by name from the customization item's "gender" property.
    /// </summary>
    public enum CustomizationGender
    {
        Male,
        Female,
        Both
    }
}
