/*
 * Sizes and animates four on-screen touch pads, through their GUITexture pixel insets, according
 * to Simulator.statePlatform. Start fixes the shared height, the vertical offset and the full,
 * mini and centred geometry. A SetValuesTo method must be called when the state changes: it puts
 * the pad at its starting size and position and sets the target. Update then moves width and x
 * toward that target each frame and clamps them so they never overshoot.
 */
using System;
using UnityEngine;

[Serializable]
public class GuiTouchPosScreen : MonoBehaviour
{
	public Simulator simulator;
	public GUITexture guiTouchPad;
	public GUITexture guiTouchMini;
	public GUITexture guiTouchDoubleA;
	public GUITexture guiTouchDoubleB;
	public int velocityChange;
	
	public float normalWidth;
	public float miniWidth;
	public float desiredWidth;
	public float currentWidth;
	
	public float desiredPosX;
	public float currentPosX;
	public float leftPosX;
	public float middlePosX;
	
	public int guiPosY;

	private float globalHeight;
	
	private float velocityMove;
	
	public virtual void Start()
	{
		// These use integer screen division: a 1024-wide screen gives miniWidth 341 and middlePosX
		// 512 - 170.5 = 341.5, about a third of the width.
		normalWidth = Screen.width;
		miniWidth = Screen.width/3;
		leftPosX = 0;
		middlePosX = Screen.width / 2 - miniWidth/2;
		
		currentWidth = normalWidth;
		currentPosX = leftPosX;
		
		// A pad is about a sixth of the screen tall, e.g. 480 / 5.9 ≈ 81.4 px.
		globalHeight = Screen.height/5.9f;

		Rect inset = guiTouchPad.pixelInset;
		inset.height = globalHeight;
		guiTouchPad.pixelInset = inset;
		inset = guiTouchMini.pixelInset;
		inset.height = globalHeight;
		guiTouchMini.pixelInset = inset;
		inset = guiTouchDoubleA.pixelInset;
		inset.height = globalHeight;
		guiTouchDoubleA.pixelInset = inset;
		inset = guiTouchDoubleB.pixelInset;
		inset.height = globalHeight;
		guiTouchDoubleB.pixelInset = inset;
		
		// Lite builds lift the pads by 55 px scaled from a 480-px-tall layout, e.g. 110 px on a
		// 960-px screen.
		if(Config.LITE_VERSION)guiPosY = 55 * Screen.height / 480;
		else guiPosY = 0;
		
		inset = guiTouchPad.pixelInset;
		inset.y = guiPosY;
		guiTouchPad.pixelInset = inset;
		inset = guiTouchMini.pixelInset;
		inset.y = guiPosY;
		guiTouchMini.pixelInset = inset;
		inset = guiTouchDoubleA.pixelInset;
		inset.y = guiPosY;
		guiTouchDoubleA.pixelInset = inset;
		inset = guiTouchDoubleB.pixelInset;
		inset.y = guiPosY;
		guiTouchDoubleB.pixelInset = inset;
		
		// Position moves at half speed because the x travel from 0 to the centre (W/3) is half the
		// width change (2W/3), so both finish together. velocityChange/2 is integer division.
		velocityMove = velocityChange/2;
	}
	
	public virtual void Update()
	{
		var state = Simulator.statePlatform;
		Rect inset;
		
		// The normal pad grows back to full width and slides left; the mini pad shrinks and slides
		// to centre; the double pads both shrink and stay pinned to opposite screen edges.
		if(state == Simulator.PUSHAREA_TYPE_NORMAL)
		{
			// Each branch moves only one way, so the matching SetValuesTo must have placed the
			// current value on the correct side of the desired one.
			if(currentWidth < desiredWidth)
			{
				currentWidth += velocityChange * Time.deltaTime;
				if (currentWidth > desiredWidth) currentWidth = desiredWidth;
			}
			
			if(currentPosX > desiredPosX)
			{
				currentPosX -= velocityMove * Time.deltaTime;
				if (currentPosX < desiredPosX) currentPosX = desiredPosX;
			}
			
			inset = guiTouchPad.pixelInset;
			inset.width = currentWidth;
			inset.x = currentPosX;
			guiTouchPad.pixelInset = inset;
		}
		else if(state == Simulator.PUSHAREA_TYPE_MINI)
		{
			if(currentWidth > desiredWidth)
			{
				currentWidth -= velocityChange * Time.deltaTime;
				if (currentWidth < desiredWidth) currentWidth = desiredWidth;
			}
			
			if(currentPosX < desiredPosX)
			{
				currentPosX += velocityMove * Time.deltaTime;
				if (currentPosX > desiredPosX) currentPosX = desiredPosX;
			}
			
			inset = guiTouchMini.pixelInset;
			inset.x = currentPosX;
			inset.width = currentWidth;
			guiTouchMini.pixelInset = inset;
		}
		else if(state == Simulator.PUSHAREA_TYPE_DOUBLE)
		{
			if(currentWidth > desiredWidth)
			{
				currentWidth -= velocityChange * Time.deltaTime;
				if (currentWidth < desiredWidth) currentWidth = desiredWidth;
			}
			
			inset = guiTouchDoubleA.pixelInset;
			inset.x = leftPosX;
			inset.width = currentWidth;
			guiTouchDoubleA.pixelInset = inset;
			
			// Pad B's x is recomputed from its width every frame, so its right edge stays on the
			// screen edge while it shrinks.
			inset = guiTouchDoubleB.pixelInset;
			inset.width = currentWidth;
			inset.x = Screen.width - inset.width;
			guiTouchDoubleB.pixelInset = inset;
		}
	}
	
	/// <summary>
	/// Starts the grow-back from the mini pad's centred size and writes it at once, so the first
	/// frame already shows the start position.
	/// </summary>
	public virtual void SetValuesToNormal()
	{
		desiredWidth = normalWidth;
		currentWidth = miniWidth;
		desiredPosX = leftPosX;
		currentPosX = middlePosX;
		
		Rect inset = guiTouchPad.pixelInset;
		inset.width = currentWidth;
		inset.x = currentPosX;
		guiTouchPad.pixelInset = inset;
	}
	
	public virtual void SetValuesToMini()
	{
		desiredWidth = miniWidth;
		desiredPosX = middlePosX;
		currentWidth = normalWidth;
		currentPosX = leftPosX;
		
		Rect inset = guiTouchMini.pixelInset;
		inset.width = currentWidth;
		inset.x = currentPosX;
		guiTouchMini.pixelInset = inset;
	}
	
	/// <summary>
	/// currentPosX is not set here, because the double pads are pinned to the left and right edges
	/// and never use desiredPosX.
	/// </summary>
	public virtual void SetValuesToDouble()
	{
		desiredWidth = miniWidth;
		desiredPosX = middlePosX;
		currentWidth = normalWidth;
		
		Rect inset = guiTouchDoubleA.pixelInset;
		inset.x = leftPosX;
		inset.width = currentWidth;
		guiTouchDoubleA.pixelInset = inset;
		
		inset = guiTouchDoubleB.pixelInset;
		inset.width = currentWidth;
		inset.x = Screen.width - inset.width;
		guiTouchDoubleB.pixelInset = inset;
	}
}
