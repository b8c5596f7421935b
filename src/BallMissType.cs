namespace Selrolor.WelnoNex
{
    public enum BallMissType
    {
        None,
        NetHit,
        OffCourtHit,
        TwoGroundHits
    }
}
