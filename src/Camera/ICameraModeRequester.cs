using UnityEngine;

namespace Selrolor.WelnoNex.Camera
{
    /// <summary>
    /// What GameCamera reads each frame from the character it follows.
    /// </summary>
    public interface ICameraModeRequester
    {
        CameraMode Mode { get; }
        float ZoomLevel { get; }
        Vector3 PosToFocusOn { get; }
        bool IsSideA { get; }
        event System.Action OnSingleShakeRequest;
    }
}
