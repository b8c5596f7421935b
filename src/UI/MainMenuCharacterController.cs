/*
 * Lets the player spin a main-menu character by dragging sideways. Each frame, horizontal drag
 * distance, as a fraction of screen width, is added to rotationSpeed. The character then turns
 * around the Y axis while the speed eases toward zero, so the spin coasts to a stop. A touch drag
 * starts when the touch begins over a collider within 100 units of the main camera.
 */
using System.CodeDom.Compiler;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class MainMenuCharacterController : MonoBehaviour
    {
        private bool dragging;
        private float previousPosition;
        private float rotationSpeed;
        /// <summary>
        /// Cached once in Start, so a later change of screen size doesn't change the drag scaling.
        /// </summary>
        private int screenWidth;

        private const float ROTATION_SPEED_MULTIPLIER = 800f;
        private const float ROTATION_DAMPENER_MULTIPLIER = 4f;

        void Start()
        {
            screenWidth = Screen.width;
        }

        void Update()
        {
            HandleMobileInput();
            Rotate();
        }

        void HandleEditorInput()
        {
            if (Input.GetMouseButton(0) && dragging)
            {
                float currentPosition = Input.mousePosition.x / screenWidth;
                // Dragging left gives positive speed. Moving from 0.6 to 0.5 of the width adds 0.1
                // × 800 = 80 degrees per second.
                rotationSpeed += (previousPosition - currentPosition) * ROTATION_SPEED_MULTIPLIER;
                previousPosition = currentPosition;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Ray clickRay = UnityEngine.Camera.main.ScreenPointToRay (Input.mousePosition);
                RaycastHit clickHit;
                if (Physics.Raycast (clickRay, out clickHit, 100f))
                {
                    // In this path, a drag starts only when the ray hits this object's own
                    // transform.
                    if (clickHit.transform == transform)
                    {
                        dragging = true;
                        previousPosition = Input.mousePosition.x / screenWidth;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                dragging = false;
            }
        }

        void HandleMobileInput()
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read; further fingers are ignored.
                var touch = Input.touches[0];
                
                if (touch.phase == TouchPhase.Moved && dragging)
                {
                    float currentPosition = touch.position.x / screenWidth;
                    rotationSpeed += (previousPosition - currentPosition) * ROTATION_SPEED_MULTIPLIER;
                    previousPosition = currentPosition;
                }

                if (touch.phase == TouchPhase.Began)
                {
                    Ray clickRay = UnityEngine.Camera.main.ScreenPointToRay (touch.position);
                    RaycastHit clickHit;
                    // Here any collider hit by the ray starts a drag, not only this object.
                    if (Physics.Raycast (clickRay, out clickHit, 100f))
                    {
                        dragging = true;
                        previousPosition = touch.position.x / screenWidth;
                    }
                }
            }
            else
            {
                // Lifting every finger ends the drag, but the remaining speed keeps decaying in
                // Rotate.
                dragging = false;
            }
        }
        
        void Rotate()
        {
            transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f);
            // Lerp by deltaTime × 4 keeps about 1 − 4·dt of the speed each frame. At 60 fps about
            // 93% remains per frame, so the speed halves in roughly 0.17 s.
            rotationSpeed = Mathf.Lerp(rotationSpeed, 0, Time.deltaTime * ROTATION_DAMPENER_MULTIPLIER);
        }
    }
}
