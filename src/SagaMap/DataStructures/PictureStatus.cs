/*
 * Whether a saga map picture is open; Locked is zero, the default value.
 */
namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
    public enum PictureStatus
    {
        Locked = 0,
        Unlocked,
    }
}
