namespace Selrolor.WelnoNex
{
    /// <summary>
    /// How the ball in flight was struck. LobBounce and DropBounce are what a lob or a drop
    /// becomes after its first ground hit.
    /// </summary>
    public enum BallHitType
    {
        None,
        Serve,
        Regular,
        Stand,
        Volley,
        Smash,
        Lob,
        LobBounce,
        Drop,
        DropBounce
    }
}
