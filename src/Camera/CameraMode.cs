namespace Selrolor.WelnoNex.Camera
{
    public enum CameraMode
    {
        None,
        Stadium,
        FollowingCharacter,
        Reaction
    }
}
