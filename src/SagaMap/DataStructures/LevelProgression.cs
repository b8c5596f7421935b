namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
    // Saved as its number in the profile's saga map progress; a won level is written as 400, three stars.
    public enum LevelProgression
    {
        ZeroStars = 100,
        OneStar = 200,
        TwoStars = 300,
        ThreeStars = 400,
    }
}
