/*
 * Switches every direct child of this object off or on through its active flag; deeper descendants
 * are not set directly.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelChange : MonoBehaviour
{
	public virtual void DesactiveChildrenDouble ()
	{
		int children = transform.childCount;
		
		for(int i=0; i < children; i++)
		{
			var child = transform.GetChild(i);
			if(child.gameObject) child.gameObject.active = false;
		}
	}
	
	public virtual void ActiveChildrenDouble ()
	{
		int children = transform.childCount;
		
		for(int i=0; i < children; i++)
		{
			var child = transform.GetChild(i);
			if(child.gameObject) child.gameObject.active = true;
		}
	}	
}
