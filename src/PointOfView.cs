/*
 * Holds fixed view bounds, x from -0.8 to 0.8 and y from -0.3 to 1, set in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class PointOfView : MonoBehaviour
{
	private float xMax;
	private float xMin;
	private float yMax;
	private float yMin;
	
	public void  Start()
	{
		xMax = 0.8f;
		xMin = - 0.8f;
		yMax = 1;
		yMin = - 0.3f;
	}
}
