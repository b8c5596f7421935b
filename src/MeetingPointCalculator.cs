/*
 * Static ground-plane helpers that choose where a player should move to reach the ball. Each point
 * method first asks PointInFrontOfPlayer whether the ball is on the player's forward side and
 * returns false with Vector3.zero otherwise. GetInterceptionPoint places the point just before or
 * just past the ball's target, depending on the player's absolute z and the ball's hit count,
 * while GetMeetingPoint projects along the shot onto the player's z row. DebugDraw switches the
 * scene-view lines on.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    class MeetingPointCalculator
    {
        /// <summary>
        /// Players whose absolute z is below this take the point before the target rather than past
        /// it.
        /// </summary>
        const float MAX_DIST_FROM_NET_TO_BEFORE_HIT_INTERCEPTION = 7f;

        static bool debugDraw = false;
        public static bool DebugDraw
        {
            get { return debugDraw; }
            set { debugDraw = value; }
        }

        /// <summary>
        /// With Unity's cross product, a right direction of (1,0,0) and a ball offset of (0,0,1)
        /// give a cross of (0,-1,0), so y &lt; 0 means the ball is ahead. The arguments are struct
        /// copies, so zeroing y here leaves the caller's vectors alone.
        /// </summary>
        public static bool PointInFrontOfPlayer(Vector3 ballHorPos, Vector3 playerHorPos, Vector3 playerRightDir)
        {
            ballHorPos.y = 0;
            playerHorPos.y = 0;
            playerRightDir.y = 0;

            Vector3 cross = Vector3.Cross(playerRightDir, ballHorPos - playerHorPos);
            return cross.y < 0; // left is negative
        }

    	const float DIST_TO_HIT_FOR_BEFORE_HIT_INTERCEPTION = 2f;

        public static bool GetInterceptionPoint(Vector3 ballStartHorPos, Vector3 ballTargetHorPos, Vector3 ballNextTargetPos, Vector3 ballCurrentHorPos, int ballCurrentHitsNum, Vector3 playerHorPos, Vector3 playerHorRightDir, out Vector3 outInterceptionPoint)
        {
            if (!PointInFrontOfPlayer(ballCurrentHorPos, playerHorPos, playerHorRightDir))
            {
                outInterceptionPoint = Vector3.zero;
                return false;
            }

            Vector3 fixAccordingToPlayerZ = new Vector3(playerHorPos.x, 0, 0);

            Vector3 dirToTarget = ballTargetHorPos - ballStartHorPos;
            Vector3 dirFromStartToFixedPlayerPos = fixAccordingToPlayerZ - ballStartHorPos;

            Vector3 spinePoint = ballStartHorPos + dirToTarget.normalized * Mathf.Abs(dirFromStartToFixedPlayerPos.z);

            // Near case: step back 2 units from the target along the shot, e.g. start (0,0,-10)
            // and target (0,0,10) give (0,0,8). If start and target coincide, normalized is zero
            // and the point equals the target.
            if (Mathf.Abs(playerHorPos.z) < MAX_DIST_FROM_NET_TO_BEFORE_HIT_INTERCEPTION)
            {
                Vector3 spine2 = ballTargetHorPos - dirToTarget.normalized * DIST_TO_HIT_FOR_BEFORE_HIT_INTERCEPTION;

                if (DebugDraw)
                {
                    Debug.DrawLine(spinePoint, spinePoint + Vector3.up * 10f, Color.green);
                    Debug.DrawLine(spine2, spine2 + Vector3.up * 10f, Color.yellow);
                    Debug.DrawLine(ballTargetHorPos, ballTargetHorPos + Vector3.up * 10f, Color.cyan);
                }

                outInterceptionPoint = spine2;

                return true;
            }
    		else if (ballCurrentHitsNum == 0)
            {
                const float DIST_TO_HIT_FOR_AFTER_HIT_INTERCEPTION = 2f;

                outInterceptionPoint = ballTargetHorPos + dirToTarget.normalized * DIST_TO_HIT_FOR_AFTER_HIT_INTERCEPTION;

                if (DebugDraw)
                {
                    Debug.DrawLine(ballCurrentHorPos, ballCurrentHorPos + Vector3.up * 10f, Color.green);
                    Debug.DrawLine(ballTargetHorPos, ballTargetHorPos + Vector3.up * 10f, Color.red);
                    Debug.DrawLine(outInterceptionPoint, outInterceptionPoint + Vector3.up * 10f, Color.yellow);
                }

                return true;
            }


            // A far player with a nonzero hit count gets no point.
            outInterceptionPoint = Vector3.zero;
            return false;
        }

        public static bool GetMeetingPoint(Vector3 ballStartHorPos, Vector3 ballTargetHorPos, Vector3 ballCurrentHorPos, Vector3 playerHorPos, Vector3 playerHorRightDir, out Vector3 outMeetingPoint)
        {
            if (!PointInFrontOfPlayer(ballCurrentHorPos, playerHorPos, playerHorRightDir))
            {
                outMeetingPoint = Vector3.zero;
                return false;
            }

            ballCurrentHorPos.y = 0;
            ballTargetHorPos.y = 0;
            ballCurrentHorPos.y = 0;
            playerHorPos.y = 0;

            Vector3 dirToTarget = ballTargetHorPos - ballStartHorPos;
            Vector3 dirFromBallPosToFixedPlayerPos = playerHorPos - ballCurrentHorPos;

            // Walks from the ball's current position along the shot by the z gap to the player,
            // then shifts x by 0.35 times the z overshoot and snaps z to the player's row.
            // Example: ball (0,0,0), direction (0.6,0,0.8), player (0,0,5) give (3,0,4), then x 3
            // + (4-5)*0.35 = 2.65, result (2.65,0,5).
            Vector3 meetingPoint = ballCurrentHorPos + dirToTarget.normalized * Mathf.Abs(dirFromBallPosToFixedPlayerPos.z);

            meetingPoint.x += (meetingPoint.z - playerHorPos.z) * 0.35f;

            meetingPoint.z = playerHorPos.z;

            if (DebugDraw)
            {
                Debug.DrawLine(ballStartHorPos, ballCurrentHorPos, Color.cyan);
                Debug.DrawLine(ballCurrentHorPos, ballTargetHorPos, Color.yellow);
                
                Debug.DrawLine(ballCurrentHorPos, ballCurrentHorPos + Vector3.up, Color.yellow);
                Debug.DrawLine(ballTargetHorPos, ballTargetHorPos + (ballTargetHorPos - ballStartHorPos) * 5f, Color.grey);

                Debug.DrawLine(playerHorPos, meetingPoint, Color.cyan);
                Debug.DrawLine(meetingPoint, meetingPoint + Vector3.up, Color.cyan);
            }


            outMeetingPoint = meetingPoint;

            return true;
        }
    }
}
