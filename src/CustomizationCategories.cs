namespace Selrolor.WelnoNex
{
    // Names match the items' "category" property; values match the customization screen's tab numbers.
    public enum CustomizationCategories
    {
        Skin = 0,
        Hair = 1,
        Shirts = 3,
        Trousers = 4,
        Shoes = 5,
        Wristbands = 6,
        Hats = 7,
    }
}
