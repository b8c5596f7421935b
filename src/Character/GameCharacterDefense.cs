/*
 * Moves a defending character toward an incoming ball and decides its return shot. Init records
 * the start positions, picks forehand or backhand and a sideways offset, and starts the matching
 * animation. ReportBallPos, called with the ball's current position, slides the character in
 * proportion to the ball's progress in z. RequestReturn then fills the Return properties and sets
 * ReturnRequested, either when the ball arrives or when Update's fallback timer runs out. The
 * animation controller fetched in Awake is needed before Init.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.Character
{
    public class GameCharacterDefense : MonoBehaviour
    {
        private const float MIN_RETURN_POWER = 0.1f;
        private const float MAX_RETURN_POWER = 0.3f;
        private const float MAX_RETURN_AIM_ANGLE = 15f;
        /// <summary>
        /// Offsets along transform.right added to the ball's x; negative values put the character
        /// to the left of the ball in its own frame.
        /// </summary>
        private const float REGULAR_FOREHAND_OFFSET_X = -1.4f;
        private const float REGULAR_BACKHAND_OFFSET_X = 1.0f;
        private const float VOLLEY_FOREHAND_OFFSET_X = -0.85f;
        private const float VOLLEY_BACKHAND_OFFSET_X = 0.3f;
        private const float MAX_HOR_DIST_TO_BALL = 3f;
        private AiMode aiMode;
        public bool IsAi => aiMode != AiMode.None;

        public void EnableAiMode(AiMode mode)
        {
            aiMode = mode;
        }

        public bool ReturnRequested { get; private set; }
        public Vector3 ReturnDirection { get; private set; }
        public float ReturnPower { get; private set; }
        public Vector3 PostReturnInertia { get; private set; }
        public bool IsForehand { get; private set; }
        public DefenseHitType DefenceHitType { get; private set; }


        private Vector3 startPos = Vector3.zero;
        private Vector3 startInertia = Vector3.zero;
        private Vector3 ballStartPos = Vector3.zero;
        private float offsetX;
        private float distToBallFactor;
        private GameCharacterAnimationController animationController;
        private float stateTimer;

        public void Init(DefenseHitType defenseType, Vector3 characterStartPos, Vector3 characterStartInertia, Vector3 ballStartPos)
        {
            DefenceHitType = defenseType;

            // 0 when the ball starts in line with the character in x and 1 at 3 units or more; a
            // 1.5 unit gap gives 0.5. This factor scales both the aim angle and the power in
            // RequestReturn.
            distToBallFactor = Mathf.InverseLerp(0, MAX_HOR_DIST_TO_BALL, Mathf.Abs(characterStartPos.x - ballStartPos.x));

            startPos = characterStartPos;
            startInertia = characterStartInertia;
            this.ballStartPos = ballStartPos;
            ReturnRequested = false;

            Vector3 flatBallStartPos = new Vector3(ballStartPos.x, 0f, ballStartPos.z);
            // Height is dropped so the side test compares ground positions.
            IsForehand = RelativePosToPlayer.IsRightSideOfPlayer(characterStartPos, transform.forward, flatBallStartPos);

            if(defenseType == DefenseHitType.RegularDefense)
            {
                if(IsForehand)
                {
                    offsetX = REGULAR_FOREHAND_OFFSET_X;
                    animationController.SetRegularForehandHit();
                }
                else
                {
                    offsetX = REGULAR_BACKHAND_OFFSET_X;
                    animationController.SetRegularBackhandHit();
                }
            }
            else if(defenseType == DefenseHitType.VolleyDefense)
            {
                if(IsForehand)
                {
                    offsetX = VOLLEY_FOREHAND_OFFSET_X;
                    animationController.SetForehandVolleyHit();
                }
                else
                {
                    offsetX = VOLLEY_BACKHAND_OFFSET_X;
                    animationController.SetBackhandVolleyHit();
                }
            }
            else
            {
                Debug.LogError("Unknown defense type: " + defenseType);
            }

            // Update requests a return once 0.1 s pass without a ReportBallPos call, even if
            // ReportBallPos never reaches the ball.
            stateTimer = 0f;
        }

        public void ReportBallPos(Vector3 ballCurrentPos)
        {
            if(!ReturnRequested)
            {
                // Each report restarts the fallback timer that Update checks.
                stateTimer = 0f;
                float dz = ballCurrentPos.z - ballStartPos.z;
                float startDz = startPos.z - ballStartPos.z;
                // Share of the starting z gap the ball has closed. With the ball starting at z 10
                // and the character at z 0, a ball now at z 5 gives 0.5 and a ball at z 0 gives 1.
                float agg = Mathf.Abs(dz / startDz);

                // Keeps the start depth but follows the ball's current x; Vector3.Lerp clamps agg
                // to 1, so the character stops at this spot.
                Vector3 activeCharPos = new Vector3(ballCurrentPos.x, 0f, startPos.z) + transform.right * offsetX;
                transform.position = Vector3.Lerp(startPos, activeCharPos, agg);

                if(agg >= 1f)
                {
                    RequestReturn();
                }
            }
        }

        private void RequestReturn()
        {
            // A factor of 0.5 gives 7.5 degrees here and power 0.2 below.
            float aimAngle = Mathf.Lerp(0, MAX_RETURN_AIM_ANGLE, distToBallFactor);

            if(Random.Range(0, 2) == 0)
            {
                aimAngle = -aimAngle;
            }

            // Vector from the character to the world point 4 units along its forward axis, turned
            // about y by the aim angle; it is not normalized.
            Vector3 aimDir = Quaternion.Euler(0f, aimAngle, 0f) * (Vector3.zero - transform.position + transform.forward * 4f);

            ReturnDirection = aimDir;
            ReturnPower = Mathf.Lerp(MIN_RETURN_POWER, MAX_RETURN_POWER, distToBallFactor);
            PostReturnInertia = startInertia;
            ReturnRequested = true;
        }

        void OnEnable()
        {
            // Cleared on enable and disable so a return from an earlier use is not read after the
            // component is reused.
            ReturnRequested = false;
        }

        void OnDisable()
        {
            ReturnRequested = false;
        }

        private void Awake()
        {
            animationController = GetComponent<GameCharacterAnimationController>();
        }

        private void Update()
        {
            stateTimer += Time.deltaTime;

            if(!ReturnRequested && stateTimer > 0.1f)
            {
                RequestReturn();
            }
        }
    }
}
