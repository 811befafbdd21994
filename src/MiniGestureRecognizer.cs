/*
 * Turns fast movement of the first touch into at most one Swipe event per stroke. The first fast
 * frame stores the start position, a later fast frame compares against it to pick a direction, and
 * any slow frame ends the stroke.
 */
using System;
using UnityEngine;

public class MiniGestureRecognizer : MonoBehaviour
{
	public event Action<SwipeDirection> Swipe;

	private void Update()
	{
		if (Input.touchCount == 0)
		{
			// Lifting all fingers leaves the stroke state as it was.
			return;
		}

		sqrMagnitude = Input.GetTouch(0).deltaPosition.sqrMagnitude;

		// A squared delta of 200 means about 14 pixels in one frame.
		if (sqrMagnitude >= 200f)
		{
			if (!swiping)
			{
				swiping = true;
				lastPosition = Input.GetTouch(0).position;
			}
			else
			{
				if (!eventSent && Swipe != null)
				{
					Vector2 vector = Input.GetTouch(0).position - lastPosition;

					// The larger axis wins and ties go vertical. For example, (30, -10) gives
					// Right.
					if (Mathf.Abs(vector.x) > Mathf.Abs(vector.y))
					{
						if (vector.x > 0f)
						{
							Swipe(SwipeDirection.Right);
						}
						else
						{
							Swipe(SwipeDirection.Left);
						}
					}
					else
					{
						if (vector.y > 0f)
						{
							Swipe(SwipeDirection.Up);
						}
						else
						{
							Swipe(SwipeDirection.Down);
						}
					}

					eventSent = true;
				}
			}
		}
		else
		{
			swiping = false;
			eventSent = false;
		}
	}

	private bool swiping;
	private bool eventSent;
	private Vector2 lastPosition;
	private float sqrMagnitude;

	public enum SwipeDirection
	{
		Up,
		Down,
		Right,
		Left
	}
}
