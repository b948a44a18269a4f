using UnityEngine;

public class AttachToTargetY : MonoBehaviour
{
    //Invoke GameObject in Inspector
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        //GET AND SET NEW POSITION(Y)
        var tmpY = target.position.y;
        // Both X and Y copy the target with no offset; only Z keeps its own value.
        var UpdatedY = transform.position;
        UpdatedY.y = tmpY;
        transform.position = UpdatedY;
        //GET AND SET NEW POSITION(X)
        var tmpX = target.position.x;
        var UpdatedX = transform.position;
        UpdatedX.x = tmpX;
        transform.position = UpdatedX;
    }
}
