namespace Selrolor.WelnoNex.Character
{
    public enum DefenseHitType
    {
        RegularDefense,
        VolleyDefense
    }
}
