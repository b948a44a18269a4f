/*
 * Empty component: its constructor, Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadElementsLevel : MonoBehaviour
{
	public LoadElementsLevel () 
	{ 
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
