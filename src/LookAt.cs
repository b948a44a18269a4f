using System;
using UnityEngine;

[Serializable]
public class LookAt : MonoBehaviour
{
	public Transform targetToAim;

	public virtual void Update ()
	{
		//--> Control the max desire of X
		if(targetToAim.transform.position.x < 0.6f && targetToAim.transform.position.x > -0.6f) transform.LookAt(targetToAim);
		
		//--> Control the Z and X
		Quaternion rotation = transform.rotation;
		// Zeroing quaternion components flattens tilt without renormalising.
		rotation.x = 0;
		transform.rotation = rotation;
		rotation = transform.rotation;
		rotation.z = 0;
		transform.rotation = rotation;
	}
}
