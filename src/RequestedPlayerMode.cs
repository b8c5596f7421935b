namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Which side a saga level puts the local player on.
    /// </summary>
    public enum RequestedPlayerMode
    {
        Random,
        LocalPlayerIsA,
        LocalPlayerIsB
    }
}
