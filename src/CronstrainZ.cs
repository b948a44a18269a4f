using UnityEngine;

public class CronstrainZ : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        var posUpdated = this.transform.position;
        posUpdated.z = 0;

        // Forces world Z to 0 every frame, overriding whatever else moved the object.
        this.transform.position = posUpdated;
    }
}
