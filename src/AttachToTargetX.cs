using UnityEngine;

public class AttachToTargetX : MonoBehaviour
{
    //Invoke GameObject in Inspector
    public Transform target;
    
	// Update is called once per frame
	void Update ()
    {
        // Get and Set Target Position
        float newPos = target.position.x;
        // Only X follows the target; Y and Z keep their own values.
        transform.position = new Vector3 (newPos, transform.position.y, transform.position.z);
    }
}
