using UnityEngine;

public class Destruction : MonoBehaviour
{
    //Public GameObjects
    public GameObject effect;
    public GameObject dieGO;
    //Checks
    bool leave;
    //Value and Position
    float posX;
    float posY;
    float posZ;

    public void Start()
    {
        leave = true;
        //Start Position
        posX = this.transform.localPosition.x;
        posY = this.transform.localPosition.y;
        posZ = this.transform.localPosition.z;
    }

    public void ResetPosition()
    {
        leave = true;
        // Shows the object again, makes dieGO's collider solid again and returns the object to
        // idle at its start point.
        this.gameObject.SetActiveRecursively(true);
        dieGO.collider.isTrigger = false;
        this.animation.CrossFade("idle");
        this.transform.localPosition = new Vector3(posX, posY, posZ);
    }

    public void DestroyObject()
    {
        EffectManager.PlaySound(SoundsLibrary.DEATH_ENEMY);
        leave = false;
        this.gameObject.SetActiveRecursively(false);
        Instantiate(effect, this.transform.position, Quaternion.identity);
        // ResetPosition runs 6 seconds later; until then IsLive reports false.
        Invoke("ResetPosition", 6);
    }

    public bool IsLive()
    {
        return leave;
    }
}
