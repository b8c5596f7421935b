using UnityEngine;

namespace Selrolor.WelnoNex
{
	/// <summary>
	/// Static checks that compare a player's horizontal position with the ball. Distances are
	/// measured on world X and Z, and the shown checks treat the net as lying at z = 0.
	/// </summary>
	public class RelativePosToPlayer
	{
		public const float MAX_RACKET_HEIGHT = 2.5f;
		private const float NICOLAS_RACKET_RANGE_FACTOR = 1.3f;
		private const float PREPARING_MAXDIST_X = 1.0f;
		private const float REGULAR_DEFENSE_HIT_MAXDIST_X = 2.5f;
		private const float REGULAR_DEFENSE_HIT_MAXDIST_Z = 3.5f;
		private const float BALL_TIME_LEFT_TO_START_PREPARING = 1.5f;

		public static float GetRacketFrontRange(float rangeFactor)
		{
			// Linear blend between reach values. A factor of 0 gives 3.25, 1 gives 4.875 and 0.5
			// gives 4.0625. Mathf.Lerp clamps the factor to 0..1.
			return Mathf.Lerp(3.25f, 4.875f, rangeFactor);
		}

		public static float GetRacketBackRange(float rangeFactor)
		{
			// Same blend for reach behind the player. A factor of 0 gives about 1.56, 1 gives
			// 2.4375 and 0.5 gives about 2.0.
			return Mathf.Lerp(1.5600001f, 2.4375f, rangeFactor);
		}



        /// <summary>
        /// This function is used by Volley defense player
        /// </summary>
        public static bool IsVolleyDefenseHitPosition(Vector3 playerHorPos, Vector3 playerHorRightDir, Vector3 ballStartHorPos, Vector3 ballTargetHorPos, Vector3 ballCurPos, float ballVelocity)
		{
			//1. Regular defense check
			bool isHitPosition = IsRegularDefenseHitPosition(playerHorPos, playerHorRightDir, ballCurPos, ballVelocity);
			//2. Volley defense check - MEANS the ball must be higher and a bit closer for him to mark as hit position
			if (isHitPosition && playerHorPos.z < 5 && ballCurPos.y > 1.75f) return true;

			return false;
		}

		/// <summary>
		/// Is the player in the position it needs to hit the ball.
		/// </summary>
		public static bool IsRegularDefenseHitPosition(Vector3 playerHorPos, Vector3 playerHorRightDir, Vector3 ballPos, float ballVelocity)
		{
			// Heights are dropped so the side test works on the ground plane only. The ball height
			// is still read from ballPos.y.
			playerHorPos.y = 0;
			playerHorRightDir.y = 0;

			float distanceX = Mathf.Abs(playerHorPos.x - ballPos.x);
			float distanceZ = Mathf.Abs(playerHorPos.z - ballPos.z);

			bool isInFrontOfPlayer = IsInFrontOfPlayer(playerHorPos, playerHorRightDir, ballPos);

			// Seconds until the ball reaches the player's Z. A velocity of zero makes this
			// infinity or NaN, and both fail the 0.15 test. For example, 1.2 m at 10 m/s gives
			// 0.12 s, which counts as a hit.
			float ballTimeLeft = distanceZ / ballVelocity;

			// All four must hold: within 2.5 m sideways, on the front side, at most racket height,
			// and arriving in under 0.15 s.
			if (distanceX <= REGULAR_DEFENSE_HIT_MAXDIST_X && isInFrontOfPlayer && ballPos.y <= 2.5f && ballTimeLeft < 0.15f)
			{
				return true;
			}

			return false;
		}





        /// <summary>
        /// This function is used by Regular defense player.
        /// </summary>
        public static bool IsPositionToStartPreparing(Vector3 playerHorPos, Vector3 playerHorRightDir, Vector3 ballStartHorPos, Vector3 ballTargetHorPos, Vector3 ballCurPos, float ballVelocity)
        {
            playerHorPos.y = 0;
            playerHorRightDir.y = 0;

            float distanceZ = Mathf.Abs(playerHorPos.z - ballCurPos.z);

            // Preparation only starts while the ball is still beyond hitting depth. Once it is
            // closer, the hit check takes over.
            if (distanceZ > REGULAR_DEFENSE_HIT_MAXDIST_Z)
            {
                // Need to start preparstion
                bool isInFrontOfPlayer = IsInFrontOfPlayer(playerHorPos, playerHorRightDir, ballCurPos);
                if (isInFrontOfPlayer)
                {
                    //Check at which position the player is supposed to hit the ball
                    Vector3 ballCurHorPos = new Vector3(ballCurPos.x, 0, ballCurPos.z);
                    Vector3 intersectionPoint = Vector3.zero;

                    // The shot line is projected to find where it crosses the player's line of
                    // movement. The result is used only when the call returns true.
                    bool answer = MeetingPointCalculator.GetMeetingPoint( 
                        ballStartHorPos, 
                        ballTargetHorPos, 
                        ballCurHorPos, 
                        playerHorPos,  
                        playerHorRightDir,
                        out intersectionPoint
                        );

                    if (answer)
                    {
                        float distanceOnX = Mathf.Abs(playerHorPos.x - intersectionPoint.x);

                        if (distanceOnX < PREPARING_MAXDIST_X)
                        {
                            // Same sign on Z means the ball and player are on the same side of z =
                            // 0. A product of zero also fails.
                            if (ballCurPos.z * playerHorPos.z > 0)// We don't want them to prepare for ball hitting the net
                            {
                                //Here if the distance between intersecion point and player is smaller then 1 meter, it's the true
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }




        public static bool IsSmashHitPosition(Vector3 playerHorPos, Vector3 playerHorRightDir, Vector3 ballStartHorPos, Vector3 ballTargetHorPos, Vector3 ballCurPos)
        {
            return false;
        }


		/// <summary>
		/// Is the ball between the begin and the end of the field in front of the player
		/// </summary>
		/// <param name="playerRightDir">the right side of the player</param>
		/// <param name="ballPos">the test position</param>
		public static bool IsInFrontOfPlayer(Vector3 playerHorPos, Vector3 playerRightDir, Vector3 ballPos)
		{
			Vector3 ballHorPos = new Vector3(ballPos.x, 0, ballPos.z);

			// The Y component of the cross product tells which side of the right axis the ball
			// lies on. Negative counts as in front.
			float isRightSide = Vector3.Cross(playerRightDir, ballHorPos - playerHorPos).y;

			return isRightSide < 0;
		}

		/// <summary>
		/// Check if the test position is static player right(!)
		/// </summary>
		public static bool IsRightSideOfPlayer(Vector3 playerHorPos, Vector3 playerForwardDir, Vector3 testHorPos)
		{
			// Positive Y means the test point lies to the player's right of the forward direction.
			return (Vector3.Cross(playerForwardDir, testHorPos - playerHorPos).y > 0);
		}
	}
}
