/*
 * Times a scripted hit. Init stores the shot's direction, power, accuracy, type and post-hit
 * inertia, and starts the forehand or backhand animation for that type. Update then raises
 * ReturnRequested when the elapsed time crosses the contact moment, and IsDone reports the end of
 * the swing. The animation controller comes from the same GameObject in Awake; without it the
 * values and timing still work but no animation starts.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.Character
{
    public class GameCharacterHit: MonoBehaviour
    {
        /// <summary>
        /// Total swing length checked by IsDone. The contact times below are shared by every return
        /// type and are chosen only by forehand or backhand.
        /// </summary>
        private const float REGULAR_HIT_DURATION = 0.85f;
        private const float REGULAR_FOREHAND_HIT_TIME = 0.35f;
        private const float REGULAR_BACKHAND_HIT_TIME = 0.25f;

        public bool ReturnRequested { get; private set; }
        public BallHitType ReturnType { get; private set; }
        public Vector3 ReturnDirection { get; private set; }
        public float ReturnPower { get; private set; }
        public float ReturnAccuracy { get; private set; }
        public Vector3 PostReturnInertia { get; private set; }

        private float timer;
        private bool isLocalRightSide;
        private GameCharacterAnimationController animationController;

        private void Awake()
        {
            animationController = GetComponent<GameCharacterAnimationController>();
        }

        public void Init(Vector3 returnDirection, float returnAccuracy, float returnPower, BallHitType returnType, Vector3 postReturnInertia, bool isForehand)
        {
            timer = 0f;
            ReturnDirection = returnDirection;
            ReturnPower = returnPower;
            ReturnAccuracy = returnAccuracy;
            ReturnType = returnType;
            PostReturnInertia = postReturnInertia;
            ReturnRequested = false;

            // The side chosen here also picks the contact time used in Update.
            isLocalRightSide = isForehand;

            if(animationController)
            {
                if(returnType == BallHitType.Regular)
                {
                    if (isLocalRightSide)
                    {
                        animationController.SetRegularForehandHit();
                    }
                    else
                    {
                        animationController.SetRegularBackhandHit();
                    }
                }
                else if (returnType == BallHitType.Lob)
                {
                    if (isLocalRightSide)
                    {
                        animationController.SetLobForehandHit();
                    }
                    else
                    {
                        animationController.SetLobBackhandHit();
                    }
                }
                else if (returnType == BallHitType.Drop)
                {
                    Debug.Log("#DROP# Hit : DROP!");
                    if (isLocalRightSide)
                    {
                        animationController.SetShortForehandHit();
                    }
                    else
                    {
                        animationController.SetShortBackhandHit();
                    }
                }
                else if (returnType == BallHitType.Smash)
                {
                    if (isLocalRightSide)
                    {
                        animationController.SetSmashForehandHit();
                    }
                    else
                    {
                        // A smash from the backhand side falls back to the regular backhand
                        // animation.
                        Debug.LogError("Smash can be only FOREHAND! Not backhand!");
                        animationController.SetRegularBackhandHit();
                    }
                }
                else
                {
                    Debug.LogError("Unknown return type: " + returnType);
                }
            }
        }

        private void Update()
        {
            float prevTimer = timer;
            timer += Time.deltaTime;

            // Cleared every frame, so the flag is normally true only during the Update in which
            // the timer crosses the contact time. Readers must check it before this component's
            // next Update.
            ReturnRequested = false;
            float trigger = isLocalRightSide ? REGULAR_FOREHAND_HIT_TIME : REGULAR_BACKHAND_HIT_TIME;

            // Example with 0.1 s frames on the forehand: the timer goes from 0.3 to 0.4 and
            // crosses 0.35, so a return is requested. On the next frame prevTimer is 0.4 and
            // nothing fires.
            if(prevTimer <= trigger)
            {
                if(timer >= trigger)
                {
                    ReturnRequested = true;
                }
            }
        }

        public bool IsDone()
        {
            // Stays true once reached, since the timer keeps growing until the next Init.
            return timer >= REGULAR_HIT_DURATION;
        }
    }
}
