/*
 * Runs the title screen: Update turns clicks on tagged 3D buttons into sounds, color changes and
 * request flags, and OnGUI draws the exit prompt, the credits and the icon buttons from those same
 * flags. requestStartFade and requestContinueFade drive a fade that advances each frame and ends
 * by loading the game scene. requestExitGame stops all click handling until the exit window clears
 * it. While showingCredits is set, the 3D buttons ignore clicks and mouse drags scroll the credits
 * text instead. OnGUI recomputes the scroll limit each frame before WindowCredits draws the text.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public FadeTexture guiFade = null;
	public GUIText guiLogo = null;
	public GUIText guiLoading = null;
	public GUISkin interfaceSkin = null;
	public GameObject startButton;
	public GameObject continueButton;
	public GameObject moreGamesButton;
	public GameObject effectManager = null;
	private bool requestExitGame = false;
	private bool requestStartFade = false;
	private bool requestContinueFade = false;
	/// <summary>
	/// Bit mask passed to Physics.Raycast, so clicks can only hit colliders on the layers it
	/// selects.
	/// </summary>
	private int layerMask = 2304;
	private int guiWidth = 0;
	private int guiHeigth = 0;
	public GUIStyle style;
	private FadeGUIText guitxtLogo = null;
	private FadeGUIText guitxtLoading = null;
	/// <summary>
	/// Alpha used whenever a button color is reset; at 0 the reset color is fully transparent
	/// white.
	/// </summary>
	private float colorButtonDefault = 0;
	private bool showingCredits;
	private int creditsModY = 0; // how the credits will be moved
	private int creditsCurrentY = 0; // how much the credits were moved
	private Vector3 mousePosition;
	private GUIContent contentCredits = null;
	private float textHeight = 0;
	private float creditsLimit = 0; // position when credits reached end
	private float creditsWindowVisible = 0; // part of window that shows the press credits
	private float vSbarValue;
	
	public ButtonCustomized fullGameBanner;
	
	public void  Start()
	{
		// The managers are initialised here before Update and OnGUI read their values.
		GameManager.Initialize();
		TextLibrary.Initialize();
		WindowManager.Initialize();
		
		Rect banner = WindowManager.rectFullGameBanner;
		fullGameBanner.SetDimension(banner.width, banner.height);
		// The first location lies one banner width left of x 0; the second is the banner rect's
		// own position.
		fullGameBanner.SetLocation(new Vector2(-banner.width, banner.y), new Vector2(banner.x, banner.y));
		EnterBanner();
		
		// Both components are looked up by type name and cast; each GUIText must carry a
		// FadeGUIText, or the fade calls in Update fail.
		guitxtLogo = (FadeGUIText)guiLogo.transform.GetComponent("FadeGUIText");
		guitxtLoading = (FadeGUIText)guiLoading.transform.GetComponent("FadeGUIText");
	}

	public void  EnterBanner()
	{
		fullGameBanner.ButtonEnter();
	}

	public void  ExitBanner()
	{
		fullGameBanner.ButtonExit();
	}


	public void  Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			requestExitGame = true;
		}
		
		// While the exit prompt is up, every click, fade step and drag is skipped until the No
		// button in WindowExit clears the flag.
		if (!requestExitGame)
		{
			// detect mouse input
			if (!showingCredits)
			{
				if (Input.GetMouseButtonDown(0))
				{					
					RaycastHit hit;

		            if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity, layerMask)) 
		            {
						GameObject hitObject = hit.transform.gameObject;
						
						// start game
						if (hitObject.tag == "start")
						{		
							EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
							startButton.GetComponent<Renderer>().material.color = Color.white;
							requestStartFade = true;
						}	
					
						// continue game
						if (GameManager.allowContinue)
						{
							if (hitObject.tag == "continue")
							{			
								EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
								requestContinueFade = true;	
								continueButton.GetComponent<Renderer>().material.color = Color.white;
							}
							else
								continueButton.GetComponent<Renderer>().material.color = new Color(1, 1, 1, colorButtonDefault);
						}
					
						// more games
						if (hitObject.tag == "moreGames")
						{					
							EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
							moreGamesButton.GetComponent<Renderer>().material.color = Color.white;
							Application.OpenURL(GameManager.URL_DIGITAL_STORE);
							// Restores the gray color one second after the click.
							Invoke("returnGray", 1);
						}
						
						if(fullGameBanner.CheckHitTexture())
						{
							ExitBanner();
							Application.OpenURL(GameManager.URL_FULL_GAME);
						}	
					}
				}
					
				// animate start game
				if (requestStartFade)
				{
					// fade volume	
					ExitBanner();
					
					// Runs every frame until the fade reports it is done, and the music drops by
					// 0.01 each frame, so about 100 frames take it from 1 to 0.
					if (!guiFade.IsFadeOnCompleted())
					{
						guitxtLogo.FadeOff();
						guiFade.FadeOn();
						guitxtLoading.FadeOn();
						
						MusicManager.SetVolume(MusicManager.GetVolume() - 0.01f);
					}
					else
					{	
						startButton.GetComponent<Renderer>().material.color = new Color(1, 1, 1, colorButtonDefault);
					
						// Reached only after the fade completes, so the new scene loads behind a
						// fully faded screen.
						GameManager.NewGame();	
						Application.LoadLevel(GameManager.LOAD_LEVELS);
					}
				}
				
				// animate continue game
				if (requestContinueFade)
				{
					ExitBanner();
					// Uses the same fade as the new-game path but leaves the volume unchanged,
					// then loads the saved game instead of starting a new one.
					if (!guiFade.IsFadeOnCompleted())
					{
						continueButton.GetComponent<Renderer>().material.color = new Color(1, 1, 1, colorButtonDefault);
						
						guitxtLogo.FadeOff();
						guiFade.FadeOn();
						guitxtLoading.FadeOn();
					}
					else
					{
						GameManager.LoadGame();
						Application.LoadLevel(GameManager.LOAD_LEVELS);
					}
				}
			}
			
			// These calls sit outside the credits check and run every frame; both do nothing
			// unless credits are open, which is how drags reach the scroller.
			if (Input.GetMouseButtonDown(0))
				ButtonDown();
				
			if (Input.GetMouseButton(0))
				ButtonDrag();
		}
	}
	
	public void  WindowExit(int windowID)
	{
		GUI.skin = interfaceSkin;
		SetSkinFont(GUI.skin, FontsManager.FONT_MED);
		
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_WANT_TO_EXIT));
		
		if (GUI.Button(WindowManager.rectButtonYes, TextLibrary.GetString(TextLibrary.TEXT_YES)))
		{
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			Application.Quit();
		}
		
		if (GUI.Button(WindowManager.rectButtonNo, TextLibrary.GetString(TextLibrary.TEXT_NO)))
		{
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			// Clearing the flag hides the window in OnGUI and turns input back on in Update.
			requestExitGame = false;
		}
	}
	
	/// <summary>
	/// Sets the font on the label, window and button styles of the given skin, so every later draw
	/// with that skin uses it.
	/// </summary>
	public void  SetSkinFont(GUISkin skin, int fontId)
	{
		skin.label.font = FontsManager.fonts[fontId];
		skin.window.font = FontsManager.fonts[fontId];
		skin.button.font = FontsManager.fonts[fontId];
	}
	
	public void  SetStyleFont(GUIStyle _style, int fontId)
	{
		_style.font = FontsManager.fonts[fontId];
	}
	
	public void  returnGray()
	{
		moreGamesButton.GetComponent<Renderer>().material.color = new Color(0.56f,0.56f,0.56f,1);
	}
	
	public void WindowCredits(int windowID)
	{
		GUI.skin = interfaceSkin;
		SetSkinFont(GUI.skin, FontsManager.FONT_SMALL);
		
		// The text moves with creditsCurrentY, which ButtonDrag keeps between -creditsLimit and 0,
		// plus a 10 pixel top margin.
		Rect rect = new Rect(WindowManager.rectCredits.x, creditsCurrentY + 10, WindowManager.rectCredits.width, textHeight);
		
		GUI.Label(rect, TextLibrary.GetString(TextLibrary.TEXT_CREDITS));
		
		if (GUI.Button(WindowManager.rectButtonClose, WindowManager.closeTexture, style))
			showingCredits = false;
		
		// draws scrollbar later than text
		Rect vSbarRect = new Rect(WindowManager.rectCredits.x + WindowManager.rectButtonClose.width/20, WindowManager.rectButtonClose.y + WindowManager.rectButtonClose.height / 2, WindowManager.rectCredits.width / 80, WindowManager.rectCredits.height - WindowManager.rectButtonClose.height);
		
		// Negating the offset gives a value from 0 to creditsLimit; the returned value is not
		// kept, so the bar only shows the position that dragging sets.
		GUI.VerticalScrollbar(vSbarRect, 0 - creditsCurrentY, 0.2f, 0.0f, creditsLimit);
	}
	
	public void  ButtonDown()
	{
		if (showingCredits)
			mousePosition = Input.mousePosition;		
	}
	
	public void  ButtonDrag()
	{
		if (showingCredits)
		{
			// Screen y grows upward, so dragging up 20 pixels gives -20 and moves the text up.
			// Example: with a limit of 150 and an offset of -140, that drag gives -160, which is
			// clamped to -150.
			creditsModY = (int)(mousePosition.y - Input.mousePosition.y);
			creditsCurrentY += creditsModY;
			
			if (creditsCurrentY < -creditsLimit)
				creditsCurrentY = (int)(-creditsLimit);
			else
				if (creditsCurrentY > 0)
					creditsCurrentY = 0;
	
			// Stored so the next frame measures only the new movement.
			mousePosition = Input.mousePosition;
		}
	}
	
	public void OnGUI()
	{
		GUI.skin = interfaceSkin;
		
		if (!showingCredits)
		{
			if (requestExitGame)
				GUILayout.Window(0, WindowManager.rectPopupWindow, WindowExit, String.Empty);
			
			// The credits and dashboard buttons are hidden once a fade starts, so credits cannot
			// open during a fade.
			if (!requestStartFade && !requestContinueFade)
			{
				// Because of the else, the dashboard button is not drawn in the frame the credits
				// button is pressed.
				if (GUI.Button(WindowManager.rectButtonCredits, WindowManager.digitalTexture, style))
				{
					showingCredits = true;
				}
				else
				if (GUI.Button(WindowManager.rectButtonOpenFeint, WindowManager.openFeintTexture, style))
				{
					OpenFeintController.OpenDashboard();
				}
			}
		}
		else
		{
			contentCredits = new GUIContent(TextLibrary.GetString(TextLibrary.TEXT_CREDITS));

			// Height of the whole credits text wrapped at the window width, measured with the
			// skin's current label font.
			textHeight = GUI.skin.label.CalcHeight(contentCredits, WindowManager.rectCredits.width);
			
			// The whole window shows the credits, so short text gives a limit of 0 (no scrolling)
			// and long text scrolls until its end reaches the window's bottom.
			creditsWindowVisible = WindowManager.rectCredits.height;
			creditsLimit = textHeight <= creditsWindowVisible ? 0:textHeight - creditsWindowVisible;
			
			SetSkinFont(GUI.skin, FontsManager.FONT_SMALL);
			
			GUI.Window(0, WindowManager.rectCredits , WindowCredits, String.Empty);
		}
	}
}
