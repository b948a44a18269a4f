/*
 * Hooks this object's hinge joint to the rigidbody in jointTarget when AddRigidBody is called.
 */
using UnityEngine;

[System.Serializable]
public class SpiderJoint : MonoBehaviour {
	public Rigidbody jointTarget;
	
	public virtual void AddRigidBody () {
	    hingeJoint.connectedBody = jointTarget;
	}
}
