/*
 * Moves a platform vertically at currentSpeed units per second while the simulator is playing, and
 * reverses it on a repeating timer.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformVSlide : MonoBehaviour
{
	public int currentDirection = GameManager.DIRECTION_UP;
	public float timeToChangeDirection = 4;
	public float currentSpeed = 0.01f;
	
	//Check the default direction
	public void  Start()
	{ 
		// A first flip after 2 seconds and then one every 4 centers the motion: up 2 s, then 4 s
		// each way, so with 0.01 it spans 0.02 above to 0.02 below the start.
		InvokeRepeating("ChangeDirection", 2, timeToChangeDirection);
	}
	
	public void  Update()
	{
		if (Simulator.state == Simulator.STATE_PLAYING)
		{
			//Check the platform go to up
			if (currentDirection == GameManager.DIRECTION_UP)
				transform.position = new Vector3(transform.position.x, transform.position.y + currentSpeed * Time.deltaTime, transform.position.z);
			
			//Check the platform go to down
			else
			if (currentDirection == GameManager.DIRECTION_DOWN)
				transform.position = new Vector3(transform.position.x, transform.position.y - currentSpeed * Time.deltaTime, transform.position.z);
		}
	}
	
	//Change the direction of platform
	public void ChangeDirection()
	{
		// Outside play the tick is skipped and the direction stays as it was.
		if (Simulator.state == Simulator.STATE_PLAYING)
		{
			if (currentDirection == GameManager.DIRECTION_UP)
				currentDirection = GameManager.DIRECTION_DOWN;
			
			else if (currentDirection == GameManager.DIRECTION_DOWN)
				currentDirection = GameManager.DIRECTION_UP;
		}
	}
}
