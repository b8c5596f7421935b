// In the global namespace: files name its nested enum through a file-level using alias, which is
// resolved from the global namespace only.
public class NetworkedTransform
{
    public enum PlayerMovementMode
    {
    }
}
