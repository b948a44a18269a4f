using System;
using UnityEngine;

/// <summary>
/// Collectible that can be pulled toward a snap area and, when collected, resets to its start point
/// and deactivates.
/// </summary>
public class Coin : MonoBehaviour
{
    //Public GameObject
    public GameObject effect;

    //Set Velocity to Lerp
    public float snapVelocity;

    //Reset to Init Position on a local ponint
    private float posX;
    private float posY;
    private float posZ;

    //Get Player position
    GameObject target;

    //Change Status Boolean and Check in Update
    private bool activeSnap;

    // Use this for initialization
    public virtual void Start()
    {
        //Initialize on Local Point
        posX = this.transform.localPosition.x;
        // Local position is stored so ResetPosition can return the coin under the same parent.
        posY = this.transform.localPosition.y;
        posZ = this.transform.localPosition.z;
        activeSnap = false;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Lerp factor is snapVelocity times deltaTime: 5 at 60 fps closes about 8% of the
        // remaining gap per frame.
        if (activeSnap)
            this.transform.position = Vector3.Lerp(this.transform.position, target.transform.position, snapVelocity * Time.deltaTime);
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        
        // Snapping needs the snap item active; OnTriggerStay repeats this check so a coin already
        // inside the area starts once the item turns on.
        if (collision.gameObject.tag == "snapEffect" && Simulator.ITEM_ACTIVE_SNAP_CHRISTALS)
        {
            target = collision.gameObject;
            activeSnap = true;
        }

        if (collision.gameObject.tag == "fireFly")
        {
            EffectManager.PlaySound(SoundsLibrary.COIN);
            GameManager.currentCoins += 1;
            Simulator.desireScore += Simulator.SCORE_PER_COIN;
            Instantiate(effect, this.transform.position, Quaternion.identity);
            activeSnap = false;

            // Position is reset before deactivating so the coin reappears at its start point when
            // re-enabled.
            ResetPosition();
            this.gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "snapEffect" && Simulator.ITEM_ACTIVE_SNAP_CHRISTALS)
        {
            target = collision.gameObject;
            activeSnap = true;
        }
    }

    public virtual void ResetPosition()
    {
        this.transform.localPosition = new Vector3(posX, posY, posZ);
    }
}
