/*
 * Hit counter for an enemy built from several child renderers. Start caches the materials of each
 * rendered child. ReceivingImpact spends a hit and either flashes every child with impactMaterial,
 * which ResetMaterial then restores from the cache, or on the last hit kills the object. Death
 * turns alive off, which blocks further hits and makes Update sink the body until it is destroyed
 * three seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class ImpactManagerForComplex : MonoBehaviour
{
	public Material impactMaterial;
	public GameObject effectExplosion;
	/// <summary>
	/// With no value set, the first hit takes it from 0 to -1 and kills.
	/// </summary>
	public int impactEndured;
	public bool invulnerable;
	private UnityScript.Lang.Array defaultMaterials;
	private int numOfChilds;
	private bool alive;
	private float speedY;

	public ImpactManagerForComplex ()
	{ 
	}
	
	public virtual void Start ()
	{
		alive = true;
		speedY = 0.05f;
		
		numOfChilds = transform.childCount;
		
		defaultMaterials = new UnityScript.Lang.Array();
		
		for(int i=0; i < numOfChilds; i++)
		{
			var child = transform.GetChild(i);
			// Holds one entry per child with a renderer, in child order. ResetMaterial walks the
			// children in the same order with its own counter, so the set of children must not
			// change in between.
			if(child.renderer) defaultMaterials.Push(child.renderer.materials);
		}
	}
	
	public virtual void Update ()
	{
		if(!alive)
		{
			// Sinks a fixed 0.05 units per frame, not scaled by Time.deltaTime.
			var desirePos = transform.position.y - speedY;
			
			var vector = transform.position;
			vector.y = desirePos;
			transform.position = vector;
		}
	}
	
	public virtual void ReceivingImpact ()
	{
		if(!invulnerable && alive)
		{
			impactEndured -= 1;
			
			if(impactEndured <= 0)
			{			
				// Death behaviour depends on how the object's name starts, so a copy named
				// "Bat(Clone)" counts; other names just get destroyed after the delay without score,
				// animation or fall. A dead body takes no more hits.
				if(gameObject.name.StartsWith("Spider"))
				{
					alive = false;
					Simulator.desireScore += Simulator.SCORE_PER_SPIDER;
					//-> Stop move
					var scriptMoveBar = (PlatformVSlide)transform.GetComponent("PlatformVSlide");
					scriptMoveBar.enabled = false;
					
					//-> Animate and explosion
					animation.CrossFade("die");
					Instantiate(effectExplosion,transform.position,transform.rotation);
					
					// Removes the box collider on the child named damage, so the dying spider
					// keeps no collider there.
					var damageChild = transform.Find("damage");
					var damageCollider = (BoxCollider)damageChild.transform.GetComponent("BoxCollider");
					Destroy(damageCollider);
				}
				else if(gameObject.name.StartsWith("Bat"))
				{
					alive = false;
					Simulator.desireScore += Simulator.SCORE_PER_BAT;
					//-> Stop move
					var scriptMoveBar = (PlatformHSlide)transform.GetComponent("PlatformHSlide");
					scriptMoveBar.enabled = false;
					
					//-> Animate and explosion
					animation.CrossFade("die");
					Instantiate(effectExplosion,transform.position,transform.rotation);
					
					var headChild = transform.Find("Bat_Head");
					var headCollider = (BoxCollider)headChild.transform.GetComponent("BoxCollider");
					var bodyCollider = (SphereCollider)transform.GetComponent("SphereCollider");
					Destroy(bodyCollider);
					Destroy(headCollider);
				}
				
				// Runs for every fatal hit, and the three-second delay leaves time for the die
				// animation and the sinking.
				Destroy(gameObject,3);
			}
			else if(impactMaterial)
			{
				for(int i=0; i < numOfChilds; i++)
				{
					var child = transform.GetChild(i);
					if(child.renderer)
					{
						// A fresh array is built because renderer.materials returns a copy, so
						// editing that copy's entries would leave the renderer unchanged.
						var newMaterials = new Material[child.renderer.materials.Length];
						
						for(int j=0; j < newMaterials.Length; j++) newMaterials[j] = impactMaterial;
						
						child.renderer.materials = newMaterials;
					}
				}
				
				// Restores the cached materials after 0.15 s.
				Invoke("ResetMaterial",0.15f);
			}
		}
	}
	
	public virtual void ResetMaterial ()
	{
		if(gameObject)
		{
			var childContainer = 0;
			
			for(int i=0; i < numOfChilds; i++)
			{
				var child = transform.GetChild(i);
				if(child.renderer)
				{
					child.renderer.materials = (Material[])defaultMaterials[childContainer];
					childContainer++;
				}
			}
		}
	}
}
