// Stand-in for UMP (Universal Media Player): the game only imports the namespace; the player plays nothing.
namespace UMP
{
    public class UniversalMediaPlayer : UnityEngine.MonoBehaviour
    {
    }
}
