/*
 * Stops the rigidbody two seconds after a collision: OnCollisionEnter schedules decreaseVelocity,
 * which zeroes all three velocity axes.
 */
using UnityEngine;
[System.Serializable]
public class StopAfterCollision : MonoBehaviour {
	private int velX;
	private int velY;
	private int velZ;
	
	public virtual void Update () {
		
		// The int cast truncates toward zero, so a velocity of 2.7 is stored as 2 and -0.4 as 0.
		velX = (int)rigidbody.velocity.x;
		velY = (int)rigidbody.velocity.y;
		velZ = (int)rigidbody.velocity.z;
				
	}
	
	public virtual void OnCollisionEnter (Collision collision) {
		
		velX = (int)(-0.1f * Time.deltaTime);
		velY = (int)(-0.1f * Time.deltaTime);
		velZ = (int)(-0.1f * Time.deltaTime);
		
		// Invoke looks the method up by name, so renaming decreaseVelocity breaks this line; each
		// collision schedules another call.
		Invoke("decreaseVelocity",2);
	}
	
	public virtual void decreaseVelocity() {
		
		Vector3 velocity = rigidbody.velocity;
		velocity.x = 0;
		velocity.y = 0;
		velocity.z = 0;
		rigidbody.velocity = velocity;
	}
}
