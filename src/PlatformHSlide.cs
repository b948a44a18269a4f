/*
 * Moves a platform horizontally at currentSpeed units per second while the simulator is playing,
 * and reverses it on a repeating timer and on trigger contacts.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformHSlide : MonoBehaviour
{
	public int currentDirection = GameManager.DIRECTION_LEFT;
	public float timeToChangeDirection = 2;
	public float currentSpeed = 0.0001f;
	
	//Check the default direction
	public void  Start()
	{ 
		// The first call comes at once, so a left default turns right at the start; with 2 seconds
		// it then goes right 2 s and left 2 s, between the start and 2 × currentSpeed to its
		// right.
		InvokeRepeating("ChangeDirection", 0, timeToChangeDirection);
	}
	
	public void  Update()
	{
		if (Simulator.state == Simulator.STATE_PLAYING)
		{
			//Check if the platform go to left
			if (currentDirection == GameManager.DIRECTION_LEFT)
				transform.position = new Vector3(transform.position.x - currentSpeed * Time.deltaTime, transform.position.y, transform.position.z);
			
			//Check if the platform go to right
			else
			if (currentDirection == GameManager.DIRECTION_RIGHT)
				transform.position = new Vector3(transform.position.x + currentSpeed * Time.deltaTime, transform.position.y, transform.position.z);
		}
	}
	
	//Change the direction of platform
	public void ChangeDirection()
	{
		if (Simulator.state == Simulator.STATE_PLAYING)
		{
			if (currentDirection == GameManager.DIRECTION_LEFT)
				currentDirection = GameManager.DIRECTION_RIGHT;
			
			else if (currentDirection == GameManager.DIRECTION_RIGHT)
				currentDirection = GameManager.DIRECTION_LEFT;
		}
	}
	
	public void OnTriggerEnter(Collider collision)
	{
		String colName = collision.gameObject.name;
		// Any trigger except these two names flips the direction; the timer is not reset, so its
		// next flip still comes on schedule.
		if (colName != "EffectSnap" && colName != "PushAreaNormal")
			ChangeDirection();
	}
}
