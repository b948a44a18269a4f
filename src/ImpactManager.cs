/*
 * Counts hits on an object with a single renderer. Each trigger entry costs one of impactEndured;
 * at zero or below the object spawns the explosion and is destroyed, and any other hit flashes
 * impactMaterial for 0.1 s.
 */
using System;
using UnityEngine;

[Serializable]
public class ImpactManager : MonoBehaviour
{
	public Material impactMaterial;
	public GameObject effectExplosion;
	public int impactEndured;
	
	private Material defaultMaterial;

	public ImpactManager ()
	{
		// Five hits by default, until inspector values overwrite it.
		impactEndured = 5;
	} 
	
	public virtual void Start ()
	{
		defaultMaterial = renderer.material;
	}
	
	public virtual void ReceivingImpact ()
	{
		impactEndured -= 1;
		
		if(impactEndured <= 0)
		{
			Instantiate(effectExplosion,transform.position,transform.rotation);
			Destroy(gameObject);
		}
		else if(impactMaterial && renderer)
		{
			renderer.material = impactMaterial;
			Invoke("ResetMaterial",0.1f);
		}
	}
	
	public virtual void ResetMaterial ()
	{
		if(gameObject) renderer.material = defaultMaterial;
	}
	
	public virtual void OnTriggerEnter (Collider collision)
	{
		ReceivingImpact();
	}
}
