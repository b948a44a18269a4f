/*
 * Handles what a thrown blob hits: enemies and crystals add score or counters to Simulator and are
 * removed, platforms just stop it, and in every matched case the blob is destroyed with a
 * destruction effect at the hit point. Removing and later respawning a hit enemy is left to that
 * object's Destruction component.
 */
using UnityEngine;

/// <summary>
/// Call the GameObject that was Thrown
/// </summary>
public class BlobMove : MonoBehaviour
{
    //Initialize script Destruction
    private Destruction target;

    //public GameObjects
    public GameObject effectDestruction;
    public GameObject effectCrystalDestruct;

    public void OnTriggerEnter(Collider collision)
    {
        // Only the first matching tag or name runs; anything unmatched leaves the blob alive.
        if(collision.transform.tag == "bat")
        {
            Simulator.batThisLevel += 1;
            Simulator.desireScore += Simulator.SCORE_PER_BAT;
            Instantiate(effectDestruction, collision.transform.position, Quaternion.identity);
            // Destroy is deferred to the end of the frame, so the lines after it still run.
            Destroy(this.gameObject);
            target = (Destruction)collision.gameObject.transform.GetComponent("Destruction");
            target.DestroyObject();
        }
        else if(collision.transform.tag == "spider")
        {
            Simulator.desireScore += Simulator.SCORE_PER_SPIDER;
            Instantiate(effectDestruction, collision.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            target = (Destruction)collision.gameObject.transform.GetComponent("Destruction");
            target.DestroyObject();
            Simulator.spiderThisLevel += 1;
        }
        else if(collision.transform.tag == "plant")
        {
            // Plants give a fixed 150 points and raise no level counter.
            Simulator.desireScore += 150;
            Instantiate(effectDestruction, collision.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            target = (Destruction)collision.gameObject.transform.GetComponent("Destruction");
            target.DestroyObject();
        }
        else if(collision.transform.name == "GemThirdKill" || collision.transform.name == "GemMultiKill")
        {
            Simulator.glassThisLevel += 1;
            EffectManager.PlaySound(SoundsLibrary.DESTROY_CRYSTAL);
            Instantiate(effectDestruction, collision.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
            Instantiate(effectCrystalDestruct , collision.transform.position , Quaternion.identity);
            // The crystal is deactivated, not destroyed, along with its children.
            collision.gameObject.SetActiveRecursively(false);
        }
        else if(collision.transform.name == "Platform_Square" || 
				collision.transform.name == "platform_delta" || 
				collision.transform.name == "pupa")
        {
            // Platforms and pupae only absorb the blob; no score changes.
            Instantiate(effectDestruction, collision.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
