using UnityEngine;

/// <summary>
/// Destroy if not visible.
/// Need a fireFly
/// Set highPoint in Inspector
/// </summary>
public class DestroyIsNotVisible : MonoBehaviour
{
    //Get GameObject FireFly in Stage
    public GameObject fireFly;

    //Set high point to Destroy
    public float highPoint;

    // Update is called once per frame
    void Update()
    {
        //Destroy this' GameObject if position is higher than highpoint
        if (fireFly.transform.position.y > highPoint)
            Destroy(this.gameObject);
    }
}
