namespace Selrolor.WelnoNex
{
    public enum CourtSurfaceType
    {
        None,
        Clay,
        Grass,
        Hard
    }
}
