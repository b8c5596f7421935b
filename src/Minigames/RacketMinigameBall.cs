/*
 * Moves a ball through local space along a simple ballistic arc, frame by frame. BounceToPosition
 * picks a random launch speed, solves the flight time and horizontal speed that land the ball on
 * the target, and then runs FallDownToPosition. FallDownToPosition adds gravity to the speed each
 * frame until the target height is reached. Both coroutines share currentSpeed and spinSpeed.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;


namespace Selrolor.WelnoNex.Minigames
{
public class RacketMinigameBall : MonoBehaviour
{
	#region Private fields & properties

	private float spinSpeed;
	/// <summary>
	/// The y component is a signed speed toward the target height, because MoveTowards with a
	/// negative step moves away from the target.
	/// </summary>
	private Vector2 currentSpeed = Vector2.zero;
	[SerializeField] private float gravity = 1f;
	[SerializeField] private float bounceSpeedMin = 0.4f;
	[SerializeField] private float bounceSpeedMax = 0.7f;
	[SerializeField] private float spinSpeedMultiplier = 10f;

	#endregion


	public void ResetSimulation()
	{
		currentSpeed = Vector2.zero;
	}

	void ApplyGravity()
	{
		currentSpeed.y += gravity * Time.deltaTime;
	}

	public IEnumerator FallDownToPosition(Vector2 targetPosition)
	{
		Vector3 currentPosition = transform.localPosition;
		
		// Exact equality still ends the loop, because MoveTowards clamps at the target instead of
		// overshooting.
		while(targetPosition.y != currentPosition.y)
		{
			ApplyGravity();

			currentPosition.x = Mathf.MoveTowards(currentPosition.x, targetPosition.x, Time.deltaTime * currentSpeed.x);
			currentPosition.y = Mathf.MoveTowards(currentPosition.y, targetPosition.y, Time.deltaTime * currentSpeed.y);
			transform.localPosition = currentPosition;

			Vector3 currentRotation = transform.localRotation.eulerAngles;
			currentRotation.z += Time.deltaTime * spinSpeed;
			transform.localRotation = Quaternion.Euler(currentRotation);

			yield return null;			
		}
	}

	public IEnumerator BounceToPosition(Vector2 targetPosition)
	{
		Vector3 currentPosition = transform.localPosition;

		// Determine bounce speed

		currentSpeed.y = UnityEngine.Random.Range(-bounceSpeedMin, -bounceSpeedMax);


		float timeOfGoingUp = -currentSpeed.y / gravity; // We can calculate that because v(t) = v_0 - g * t
		
		float maxHeightDelta = ((-currentSpeed.y) * timeOfGoingUp) - 0.5f * gravity * timeOfGoingUp * timeOfGoingUp;
		

		float nextRowHeightDelta = Mathf.Abs(currentPosition.y - targetPosition.y) + maxHeightDelta;
		// Example with speed -0.5, gravity 1 and a drop of 1: rise time 0.5, peak 0.125, fall
		// sqrt(2.25)=1.5, total 2.0.
		float timeToFallDown = timeOfGoingUp + Mathf.Sqrt(2 * nextRowHeightDelta / gravity); // We can calculate that because h(t) = v_0 * t + g * t^2 / 2
		
		float speedX = (targetPosition.x - currentPosition.x) / timeToFallDown; // We can calculate that because x(t) = x_0 + v * t

		spinSpeed = - speedX * spinSpeedMultiplier;
		// Only the magnitude is stored, because MoveTowards supplies the direction; the sign lives
		// on in spinSpeed.
		currentSpeed.x = Mathf.Abs(speedX);

		yield return FallDownToPosition(targetPosition);
	}
}
}
