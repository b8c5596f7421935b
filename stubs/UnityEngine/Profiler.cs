// Stand-in for the Unity engine profiling namespace (the game names it only in using lines).
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
