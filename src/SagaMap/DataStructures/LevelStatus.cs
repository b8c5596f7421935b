/*
 * Lock state of a saga map level; Locked is zero, the default value.
 */
namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
    public enum LevelStatus
    {
        Locked = 0,
        Unlocked,
        Complete,
    }
}
