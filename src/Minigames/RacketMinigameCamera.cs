/*
 * Moves a camera toward one of four preset poses, each a position plus an orthographic size,
 * picked by the current state. SetState changes the state, and Update then eases position and size
 * toward that state's values every frame at fixed rates. Awake fetches the Camera from the same
 * object, which the required-component attribute guarantees, and Update depends on it.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.Minigames
{
    [RequireComponent(typeof(UnityEngine.Camera))]
    public class RacketMinigameCamera : MonoBehaviour
    {
        [SerializeField]
        private Vector3 neutralPosition;

        [SerializeField]
        private float neutralFovSize;

        [SerializeField]
        private Vector3 idlePosition;

        [SerializeField]
        private float idleFovSize;

        [SerializeField]
        private Vector3 dragZoomPosition;

        [SerializeField]
        private float dragZoomFovSize;

        [SerializeField]
        private Vector3 finishingPosition;

        [SerializeField]
        private float finishingFovSize;

        [SerializeField]
        private float cameraSpeed = 2;

        [SerializeField]
        private float zoomSpeed = 2;

        private UnityEngine.Camera cam;

        /// <summary>
        /// Starts in Idle, so until SetState is first called the camera heads for idlePosition and
        /// idleFovSize.
        /// </summary>
        private CameraState currentState = CameraState.Idle;

        public enum CameraState
        {
            Neutral,
            DragZoom,
            Finishing,
            Idle
        }

        #region Unity

        private Vector3 GetTargetPosition()
        {
            switch (currentState)
            {
                case CameraState.Neutral: return neutralPosition;
                case CameraState.DragZoom: return dragZoomPosition;
                case CameraState.Finishing: return finishingPosition;
                case CameraState.Idle: return idlePosition;
                // Reached only for a value outside the four named members, such as an integer cast
                // to CameraState; it falls back to the neutral pose.
                default: return neutralPosition;
            }
        }

        private float GetTargetFovSize()
        {
            switch (currentState)
            {
                case CameraState.Neutral: return neutralFovSize;
                case CameraState.DragZoom: return dragZoomFovSize;
                case CameraState.Finishing: return finishingFovSize;
                case CameraState.Idle: return idleFovSize;
                default: return neutralFovSize;
            }
        }

        private void Awake()
        {
            cam = GetComponent<UnityEngine.Camera>();
        }

        private void Update()
        {
            var targetPosition = GetTargetPosition();
            // Unity's Vector3 equality is approximate, so the move stops once the camera is within
            // a tiny distance of the target.
            if (transform.position != targetPosition)
            {
                // Moves at most cameraSpeed units per second. With the default 2, a
                // target 5 units away is reached after 2.5 seconds and then held exactly.
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, cameraSpeed * Time.deltaTime);
            }

            // Size eases by zoomSpeed per second. From 10 toward 5 with the default 2, it takes
            // 2.5 seconds.
            var fov = GetTargetFovSize();
            // The size fields are written to orthographicSize, so they change the view only on an
            // orthographic camera.
            if (fov != cam.orthographicSize)
                cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, fov, zoomSpeed * Time.deltaTime);
        }

        #endregion Unity

        #region Public

        /// <summary>
        /// Passing the state already active does nothing. moveImmediately snaps only the position;
        /// the size still eases at zoomSpeed, so switching from Idle to DragZoom with true jumps to
        /// dragZoomPosition but zooms over several frames.
        /// </summary>
        public void SetState(CameraState newState, bool moveImmediately = false)
        {
            if(newState != currentState)
            {
                currentState = newState;
                if (moveImmediately)
                {
                    transform.position = GetTargetPosition();
                }
            }
        }

        #endregion Public
    }
}
