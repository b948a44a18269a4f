/*
 * A pickup whose look follows its itemType. Start sets the material's main texture to the field
 * matching one of the ten type codes, 0 to 9. DestroyItem plays the Effect prefab where the item
 * stood and then removes the item.
 */
using System;
using UnityEngine;

[Serializable]
public class Item : MonoBehaviour
{
	/// <summary>
	/// These codes are stored in itemType and must stay in step with the ten texture fields and
	/// with the chain in Start.
	/// </summary>
	public static int ITEM_TYPE_DOUBLE_AREA    =  0;
	public static int ITEM_TYPE_MINI_AREA      =  1;
	public static int ITEM_TYPE_JET_WATER      =  2;
	public static int ITEM_TYPE_ARMOUR_SOLID   =  3;
	public static int ITEM_TYPE_SNAP_CHRISTALS =  4;
	public static int ITEM_TYPE_POWER_BOUND    =  5;
	public static int ITEM_TYPE_HYPER_GRAVITY  =  6;
	public static int ITEM_TYPE_SUPER_JUMP     =  7;
	public static int ITEM_TYPE_FREE_FLY       =  8;
	public static int ITEM_TYPE_FLOW           =  9;
	public int itemType;
	
	public Texture textureItemDouble;
	public Texture textureItemMini;
	public Texture textureItemJetWater;
	public Texture textureItemArmourSolid;
	public Texture textureItemSnapChristals;
	public Texture textureItemPowerBound;
	public Texture textureItemHyperGravity;
	public Texture textureItemSuperJump;
	public Texture textureItemFreeFly;
	public Texture textureItemFlow;
	
	public GameObject Effect;
	
	public virtual void Start ()
	{
		// renderer.material gives this object its own material instance, so the texture change
		// does not touch other items that share the asset. A code outside 0 to 9 leaves the
		// texture as authored.
		if(itemType == ITEM_TYPE_DOUBLE_AREA)renderer.material.mainTexture = textureItemDouble;
		else if(itemType == ITEM_TYPE_MINI_AREA)renderer.material.mainTexture = textureItemMini;
		else if(itemType == ITEM_TYPE_JET_WATER)renderer.material.mainTexture = textureItemJetWater;
		else if(itemType == ITEM_TYPE_ARMOUR_SOLID)renderer.material.mainTexture = textureItemArmourSolid;
		else if(itemType == ITEM_TYPE_SNAP_CHRISTALS)renderer.material.mainTexture = textureItemSnapChristals;
		else if(itemType == ITEM_TYPE_POWER_BOUND)renderer.material.mainTexture = textureItemPowerBound;
		else if(itemType == ITEM_TYPE_HYPER_GRAVITY)renderer.material.mainTexture = textureItemHyperGravity;
		else if(itemType == ITEM_TYPE_SUPER_JUMP)renderer.material.mainTexture = textureItemSuperJump;
		else if(itemType == ITEM_TYPE_FREE_FLY)renderer.material.mainTexture = textureItemFreeFly;
		else if(itemType == ITEM_TYPE_FLOW)renderer.material.mainTexture = textureItemFlow;
	}
	
	public virtual void DestroyItem ()
	{
		// Effect is spawned unrotated at the item's position before the item itself is destroyed.
		Instantiate(Effect,transform.position,Quaternion.identity);
		Destroy(gameObject);
	}
}
