/*
 * On Start, caches the PlatformVSlide component on the same object and then resets, turning
 * gravity off and the sliding movement on.
 */
using UnityEngine;

[System.Serializable]
public class SpiderScript : MonoBehaviour {
	public SpiderJoint joint;

	private PlatformVSlide moveScript;

	public virtual void Start () {
	    // Needs a PlatformVSlide on this object, because Reset dereferences moveScript.
	    moveScript = (PlatformVSlide)(gameObject.GetComponent("PlatformVSlide"));
	    Reset();
	}
	
	public virtual void Reset () {
	    rigidbody.useGravity = false;
	    moveScript.enabled = true;
	}
	
	public virtual void OnCollisionEnter ( Collision collision  ) {}
}
