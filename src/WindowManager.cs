/*
 * Computes, once, the screen-relative rectangles for popups, buttons and a banner, loads three
 * textures from Resources, and fills button label arrays from TextLibrary. All sizes are fractions
 * of Screen.width and Screen.height at the moment Initialize runs, so they do not follow a later
 * resolution change. Some rects are absolute screen positions while others are offsets inside the
 * popup or credits window. TextLibrary.Initialize must have run first, because the labels come
 * from GetString.
 */
using UnityEngine;
[System.Serializable]
public class WindowManager : MonoBehaviour {
	
	static public string[] yesNoOptions;
	static public string[] confirmOptions;
	static public string[] confirm;
	
	static public Rect rectPopupWindow;
	static public bool isInitialized=false;
	static public Rect rectPopupHelpOnGame;
	
	static public Rect rectButtonAccept;
	static public Rect rectButtonClose;
	static public Rect rectButtonYes;
	static public Rect rectButtonNo;
	static public Rect rectTextArea;
	static public Rect rectPopupLevelWindow;
	static public Rect rectButtonEasy;
	static public Rect rectButtonNormal;
	static public Rect rectButtonMedium;
    static public Rect rectButtonHard;
    static public Rect rectButtonCrazy;
    static public Rect rectButtonInfinity;

	
	static public Rect rectCredits;
	static public Rect rectButtonCredits;
	static public Rect rectButtonOpenFeint;

	static public Rect rectFullGameBanner;

	static public Texture closeTexture;
	
	static public Texture digitalTexture;
	static public Texture openFeintTexture;
	
	
	static public void Initialize() 
	{
	if(!isInitialized) 
		{
			
			
			// Resources.Load returns null for a path with no asset, and the cast passes that null
			// through to the field.
			closeTexture = (Texture)Resources.Load("Default/close");	
			digitalTexture = (Texture)Resources.Load("Default/digital");	
			openFeintTexture = (Texture)Resources.Load("Default/openFeint");	
			
			
			int size =4;
			int pad =4;
			// Popup is 80% by 40% of the screen and centred: on a 1000x600 screen it is 800x240 at
			// (100, 180). Screen.width/2 is integer division.
			float rectWidth = Screen.width * 0.8f;
			float rectHeight = Screen.height * 0.4f;
			float rectX = Screen.width/2 - rectWidth/2;	
			float rectY = Screen.height/2 - rectHeight / 2;
			rectPopupWindow = new Rect(rectX,rectY,rectWidth,rectHeight);
			
			rectWidth = Screen.width * 0.9f;
					rectHeight = Screen.height * 0.7f;
					rectX = Screen.width/2 - rectWidth/2;	
					rectY = Screen.height/2 - rectHeight / 2;
					rectCredits = new Rect(rectX,rectY,rectWidth,rectHeight);
			
					// Screen.width/7 is integer division before the float store, so 1000 gives
					// 142, not 142.86.
					rectWidth = Screen.width/7;
					rectHeight = rectWidth;
					size =2;
					pad= size;
					// Square credits button in the top-right corner with a 2-pixel margin; the
					// button below mirrors it in the top-left corner.
					rectX = Screen.width - rectWidth - size;	
					rectY = pad;
					rectButtonCredits = new Rect(rectX,rectY,rectWidth,rectHeight);
			
					rectWidth = Screen.width/7;
					rectHeight = rectWidth;
					size =2;
					pad= size;
					rectX = size;	
					rectY = pad;
					rectButtonOpenFeint = new Rect(rectX,rectY,rectWidth,rectHeight);
					
					
					
					// Help strip across the bottom, 2 pixels in from each side: on 1000x600 it is
					// 996x120 at (2, 478).
					rectWidth = Screen.width - 2*size;
					rectHeight = Screen.height/5;
					rectX = size;	
					rectY = Screen.height - pad -rectHeight;
					rectPopupHelpOnGame = new Rect(rectX,rectY,rectWidth,rectHeight);
					
			
		
			rectWidth = rectPopupWindow.width/4;
			rectHeight = rectPopupWindow.height/5;
			// Popup-relative: subtracting the popup's x centres the button inside it, and the
			// popup's y cancels out. With the 800x240 popup the button is 200x48 at (300, 188).
			rectX = Screen.width/2 - (rectWidth/2) - rectPopupWindow.x;	
			rectY = rectPopupWindow.y + rectPopupWindow.height - 4 - rectHeight- rectPopupWindow.y;
			rectButtonAccept = new Rect(rectX,rectY,rectWidth,rectHeight);
			
			pad = 6;//pixels
			size=6;
			
			rectWidth = rectPopupWindow.width/6;
			rectHeight = rectWidth;
			rectX = rectPopupWindow.x + rectPopupWindow.width - rectWidth -5;	
			// Relative to the credits window, which the x above also fits: its top-right corner.
			rectY = pad/2;	
			rectButtonClose = new Rect(rectX,rectY,rectWidth,rectHeight);
			
			pad = 4;//pixels
			size=4;
			
			// Text area inside the credits window, below the close button, with a 4-pixel unit: it
			// starts at x 12 and y 8 plus the close button's height.
			rectX = 3*size;	
			rectY = 2*pad + rectButtonClose.height;
			rectWidth = rectCredits.width - 2 *size;
			rectHeight = rectCredits.height - 3*size - rectButtonClose.height - rectY;
			rectTextArea = new Rect(rectX,rectY,rectWidth,rectHeight);
					
					
			rectWidth = rectPopupWindow.width/3;
			rectHeight = rectPopupWindow.height/3;
			// Yes and No are popup-relative and sit 18 pixels either side of the popup's centre.
			// With an 800x240 popup each is about 266.7x80, Yes at x 115.3 and No at x 418, both
			// at y 146.
			rectX = rectPopupWindow.width/2 - rectWidth - size - size -10;	
			rectY = rectPopupWindow.height - rectHeight - pad - 10;	
			rectButtonYes = new Rect(rectX,rectY,rectWidth,rectHeight);

			rectWidth = rectButtonYes.width;
			rectHeight = rectButtonYes.height;
			rectX = rectPopupWindow.width/2 + size + size+10;	
			rectY = rectButtonYes.y;	
			rectButtonNo = new Rect(rectX,rectY,rectWidth,rectHeight);
	

		rectWidth = Screen.width/7;
		rectHeight = rectWidth;
		// Banner height is the screen height less two button widths, and its width is two thirds
		// of that: on 1000x600 it is 600 - 2*142 = 316 tall and about 210.7 wide, at the top-left
		// corner.
		rectHeight=Screen.height - rectHeight*2;
		rectWidth = rectHeight / 1.5f;
		rectX = 0;	
		rectY = 0;
		rectFullGameBanner = new Rect(rectX,rectY,rectWidth,rectHeight);

			isInitialized=true;
			yesNoOptions= new string[2];
			// Only the English table fills Accept and Cancel, so in the other languages
			// confirmOptions and confirm hold empty labels.
			yesNoOptions[0]=TextLibrary.GetString(TextLibrary.TEXT_YES);
			yesNoOptions[1]=TextLibrary.GetString(TextLibrary.TEXT_NO);
			confirmOptions =new string[2];
			confirmOptions[0]=TextLibrary.GetString(TextLibrary.TEXT_ACCEPT);
			confirmOptions[1]=TextLibrary.GetString(TextLibrary.TEXT_CANCEL);
		
			confirm =new string[1];
			confirm[0]=TextLibrary.GetString(TextLibrary.TEXT_ACCEPT);

		}
	}
	

}
