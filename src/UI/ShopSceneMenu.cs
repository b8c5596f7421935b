namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// The section the shop scene opens on (ShopSceneController.InitialMenu); Main is the default.
    /// </summary>
    public enum ShopSceneMenu
    {
        Main,
        Cash,
        Gold,
        Racket,
        Bag
    }
}
