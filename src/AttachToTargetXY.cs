using UnityEngine;

public class AttachToTargetXY : MonoBehaviour
{
    //InvokeGameObject in Inspector
    public Transform target;

    //Sets and Show Relative Distance on Inspector
    public float posX;
    /// <summary>
    /// Offsets are subtracted: posX 2 with the target at x 5 places this object at x 3.
    /// </summary>
    public float posY;

    // Update is called once per frame
    void Update()
    {
        //GET AND SET NEW POSITION(Y)
        // Y is written before X, each read back from transform.position; Z is never changed.
        var UpdatedY = transform.position;
        UpdatedY.y = target.position.y - posY;
        transform.position = UpdatedY;
        //GET AND SET NEW POSITION(X)
        var UpdatedX = transform.position;
        UpdatedX.x = target.position.x - posX;
        transform.position = UpdatedX;
    }
}
