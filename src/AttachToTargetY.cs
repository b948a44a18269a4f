using UnityEngine;

public class AttachToTargetY : MonoBehaviour
{
    //Invoke GameObject in Inspector
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        //GET AND SET NEW POSITION(Y)
        // Both X and Y copy the target with no offset; only Z keeps its own value.
        var UpdatedY = transform.position;
        UpdatedY.y = target.position.y;
        transform.position = UpdatedY;
        //GET AND SET NEW POSITION(X)
        var UpdatedX = transform.position;
        UpdatedX.x = target.position.x;
        transform.position = UpdatedX;
    }
}
