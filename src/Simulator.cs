/*
 * Runs one vertical-climb level as a state machine driven from Update and OnGUI, sharing its
 * current state through static fields that other components read and write. Awake turns marker
 * children of each level segment into coin and enemy instances and hides every segment. Start then
 * picks two segments from a per-level index range and stacks them, and ResetLevel places the
 * platform, firefly and camera. While playing, touch raycasts move a platform along the push area,
 * the camera and push area scroll upward, and segments are recycled above the player until the
 * level's segment count is reached and the closing top piece is placed. The death, pause, top and
 * retry states freeze physics and show pop-up windows whose buttons change the state or load
 * another scene.
 */
using UnityEngine;
using UnityScript.Lang;



/// <summary>
/// Each direct child of this object is one level segment (a "link"); its first child is the
/// background whose renderer bounds drive stacking and swap distances.
/// </summary>
[System.Serializable]
public class Simulator : MonoBehaviour{

	/// <summary>
	/// Values held in the static state field; Update switches on them each frame, and OnGUI opens a
	/// window for PAUSED, RETRY and TOP.
	/// </summary>
	public const int STATE_START_FADE = 0;
	public const int STATE_SHOW_HELP = 1;
	public const int STATE_READY = 2;
	public const int STATE_PLAYING = 3;
	public const int STATE_DIE = 4;
	public const int STATE_PAUSED = 5;
	public const int STATE_BACK_TO_MENU = 6;
	public const int STATE_QUESTON = 7;
	public const int STATE_TOP = 8;
	public const int STATE_RESTART = 9;
	public const int STATE_RANKING = 10;
	public const int STATE_RETRY = 11;
	
	public const int SCORE_PER_ITEM = 40;
	public const int SCORE_PER_COIN = 15;
	public const int SCORE_PER_BAT = 55;
	public const int SCORE_PER_SPIDER = 75;
	public const int SCORE_ANY_ELEMENT = 30;
	
	/// <summary>
	/// Static item flags shared with other components; Start clears all of them, and CheckPoisiton
	/// reads FREE_FLY to halve the allowed firefly-to-platform gap.
	/// </summary>
	public static bool ITEM_ACTIVE_JET_WATER;
	public static bool ITEM_ACTIVE_ARMOUR_SOLID;
	public static bool ITEM_ACTIVE_SNAP_CHRISTALS;
	public static bool ITEM_ACTIVE_POWER_BOUND;
	public static bool ITEM_ACTIVE_HYPER_GRAVITY;
	public static bool ITEM_ACTIVE_SUPER_JUMP;
	public static bool ITEM_ACTIVE_FREE_FLY;
	public static bool ITEM_ACTIVE_FLOW;
	
	public const int LAYER_PUSHAREA = 8;
	public const int LAYER_ENEMY_SOFT = 10;
	
	/// <summary>
	/// Values passed to SetPushAreaType and stored in statePlatform; only NORMAL is permanent, the
	/// other two revert after itemEffectTime.
	/// </summary>
	public const int PUSHAREA_TYPE_NORMAL = 0;
	public const int PUSHAREA_TYPE_MINI = 1;
	public const int PUSHAREA_TYPE_DOUBLE = 2;
	
	/// <summary>
	/// Layer mask passed to both touch raycasts in the playing state, so only colliders on the
	/// layers it selects can be hit.
	/// </summary>
	private int layerMask = 2304;
	
	/// <summary>
	/// Target score; UpdateScore raises GameManager.currentScore by one per frame until it reaches
	/// this value.
	/// </summary>
	public static int desireScore;
	/// <summary>
	/// When set while the push area is touched, blobs are launched repeatedly; the die and pause
	/// states clear both this flag and flowEffect.
	/// </summary>
	public static bool aquaEffect;
	public static bool flowEffect;
	/// <summary>
	/// Delay in seconds passed to Invoke between blob launches, both for the first blob of a press
	/// and for each repeat.
	/// </summary>
	public float blobCountMOD;
	public float velocityFlow;
	public GameObject backgroundLevel;
	public GameObject topLevel;
	public GameObject coin;
	public GameObject bat;
	public GameObject spider;
	public GameObject plantAssesin;
	public GameObject pupa;
	public Transform mainCamera;
	public GameObject platform;
	public GameObject fireFly;
	public GameObject fireFlyBody;
	public GameObject pushAreaEffect;
	public Transform effectFlow;
	public Transform effectFlowMesh;
	public Transform baseLevel;
	public GameObject pushAreaGroup;
	public GameObject guiTouchPadGroup;
	public GameObject blobShoot;
	/// <summary>
	/// Recomputed at the start of every Update, so values set in the inspector are overwritten.
	/// </summary>
	public float boundsAreaY;
	public float boundsFireFly;
	public float boundsTouchAreaY;	
	public FadeTexture guiHelp;
	public FadeTexture guiFade;
	public FadeTexture guiExit;
	public GUIText guiTextLoading;
	public GUIText guiTextGameOver;
	public GUIText guiTextLevel;
	public GUISkin interfaceSkin;
	public float maxDistanFireflyToPlatform;
	/// <summary>
	/// Overwritten by ResetLevel with 3 (lite) or 4.4, then used by CheckPoisiton as the camera's
	/// height above the push area group.
	/// </summary>
	public float maxDistanCameraToPlatform;
	public float velocityNormal;
	/// <summary>
	/// Seconds an item effect lasts before ResetVelocity or ResetPushArea is invoked.
	/// </summary>
	public float itemEffectTime;
	public float velocitySpeedY;		
	public bool requestExitGame;
	public float guiOffsetX;
	public float guiOffsetY;
	public GUIStyle style;
	public GUIStyle styleScore;	
	
	/// <summary>
	/// Shared with other components; changes made here or elsewhere take effect on the next Update
	/// or OnGUI pass.
	/// </summary>
	public static int state;
	public static int statePlatform;
	
	/// <summary>
	/// Score and coins captured in Start so WindowRetry can roll the player back to the level's
	/// starting values.
	/// </summary>
	public static int initLevelScore;
	public static int initLevelCoins;
	
	/// <summary>
	/// Height of the closing background measured at its base position; ResetLevel uses it as the Y
	/// of the first segment.
	/// </summary>
	private float backgroundHeightpre;
	private float backgroundHeight;
	/// <summary>
	/// Height the firefly (or camera) must climb above the current background's origin before the
	/// next segment step; set by SetDisToSwap to 41% of that background's height.
	/// </summary>
	private float distToChange;

	private GuiTouchPosScreen guiChange;
	
	private GameObject pushAreaNormal;
	private GameObject pushAreaMini;
	private GameObject pushAreaDouble;
	private GameObject currentPushArea;
	
	/// <summary>
	/// Number of segment swaps since ResetLevel; once it reaches numOfLinks-1 recycling stops and
	/// the closing background is placed.
	/// </summary>
	private int levelCount = 0;

	private GameObject guiTouchPadNormal;
	private GameObject guiTouchPadMini;
	private GameObject guiTouchPadDouble;
	private GameObject currentGUITouchPad;
	private GameObject finishGameY;
	
	private ParticleEmitter pushEffect;
	
	private int guiWidth;
	private int guiHeigth;
	
	private int counter;
	private float blobCount;
	
	/// <summary>
	/// Height of the flow mesh, and the Y the flow effect is currently easing toward.
	/// </summary>
	private float effectFlowBoundY;
	private float desiredFlowY;
	
   	/// <summary>
   	/// True only in frames where a touch hits a push area; Update clears it first thing each frame,
   	/// and LaunchBlob reads it to decide whether to keep firing.
   	/// </summary>
   	public static bool pushAreaPushed = false;
	
	private bool requestExitHelp;
	private bool requestEnterReady;
	private bool requestExitFade;
    
	/// <summary>
	/// Y at which ResetLevel drops the firefly: 6 in the lite build, 4 otherwise.
	/// </summary>
	private float fireFlySpawnY;
	
	/// <summary>
	/// Per-level kill and pickup counts updated by other components and read by CheckAchievement;
	/// Start zeroes them.
	/// </summary>
	public static int batThisLevel;
	public static int spiderThisLevel;
	public static int glassThisLevel;
	
	public static int itemsAtOnce;
	public static bool itemsAtOnceMoreThan2;
		
	private Transform childBackgroundS;
	/// <summary>
	/// The two active segments and their backgrounds; one sits directly above the other, and the
	/// lower one is recycled to the top as the player climbs.
	/// </summary>
	private Transform LinkA;
	private Transform LinkB;
	private Transform backgroundA;
	private Transform backgroundB;	

	bool ChangeLEVEL = false;		
	/// <summary>
	/// Which of the two segments is the upper one; its background is the one CheckSwapLinks
	/// measures against.
	/// </summary>
	int currentLink;	
	int LINK_A = 0;	
	int LINK_B = 1;

	/// <summary>
	/// Child indices of the two active segments; they are never also present in onReserve.
	/// </summary>
	int linkAID;	
	int linkBID;	
	/// <summary>
	/// Per-level segment count and the half-open range [linkRangeInit, linkRangeFinal) of child
	/// indices segments are drawn from.
	/// </summary>
	int numOfLinks;	
	int linkRangeInit;	
	int linkRangeFinal;
	int linksInSimulator;

	FadeGUIText guiReady;
	FadeGUIText guiLoading;
	FadeGUIText guiGameOver;
	FadeGUIText guiLevel;
	
	/// <summary>
	/// Pool of child indices not currently active; ChangeLinkA and ChangeLinkB trade one entry for
	/// the outgoing index, so its size stays constant.
	/// </summary>
	Array onReserve;
	
	/// <summary>
	/// Half the current push area's height, subtracted from its top so the platform sits at the
	/// push area's middle.
	/// </summary>
	private float halfPlatformHeight = 0;
	
	private bool temp;
	
	/// <summary>
	/// Prepares every segment before Start runs: coin and enemy markers become prefab instances,
	/// and each segment is deactivated so only the two chosen in Start become visible.
	/// </summary>
	public void Awake(){
		// Number of segments; levels 10 and up use it as the exclusive end of the index range.
		this.linksInSimulator = this.transform.childCount;

		for(int i=0; i<this.transform.childCount; ++i){
			Transform child = this.transform.GetChild( i );
			
			Transform coins	= child.Find("Coins");
			
			if(coins){
				int coinMarkerCount		= coins.transform.childCount;
				
	  			// The count is read before the loop, and Destroy is deferred to the end of the
	  			// frame, so GetChild(j) keeps returning the original markers even though new coins
	  			// are parented to the same object.
	  			for( int j = 0; j < coinMarkerCount; ++j ){
					Transform coinMarker = coins.GetChild( j );
					GameObject coinInstance	= (GameObject)GameObject.Instantiate(coin, coinMarker.position, coinMarker.rotation);
					coinInstance.transform.parent	= coins;
					
					GameObject.Destroy(coinMarker.gameObject);
				}
			}
			
			
			// Created for every segment, even one without an Enemies child, so each segment ends
			// up with one EnemiesGroup.
			GameObject enemiesGroup = new GameObject();
			enemiesGroup.transform.parent = child;
			enemiesGroup.name = "EnemiesGroup";
			
			
			Transform enemies = child.Find("Enemies");
			
			if(enemies){
				enemiesGroup.transform.position = enemies.position;
				int children = enemies.childCount;
	  			for( int j = 0; j < children; ++j ){
					Transform enemie = enemies.GetChild( j );
					
					GameObject enemieInstance	= null;
					
					// Markers are matched by exact name; a marker with any other name gets no
					// instance and is removed only with its container below.
					if(enemie.name == "Bat"){
						enemieInstance	= (GameObject)GameObject.Instantiate(bat, enemie.position, enemie.rotation);
					}
					else if(enemie.name == "Spider"){
						enemieInstance	= (GameObject)GameObject.Instantiate(spider, enemie.position, enemie.rotation);
					}
					else if(enemie.name == "Plant_Assesin"){
						enemieInstance	= (GameObject)GameObject.Instantiate(plantAssesin, enemie.position, enemie.rotation);
					}
					else if(enemie.name == "Pupa"){
						// Pupa instances ignore the marker's rotation and spawn upright.
						enemieInstance	= (GameObject)GameObject.Instantiate(pupa, enemie.position, Quaternion.identity);
					}
					
					if(enemieInstance){
						enemieInstance.transform.parent	= enemiesGroup.transform;
					
						GameObject.Destroy(enemie.gameObject);
					}
					
				}
				
				// Removes the container along with any markers that matched no enemy name; the
				// instances survive because they were reparented to EnemiesGroup.
				GameObject.Destroy(enemies.gameObject);			
			}	

			// Hidden until OnReserveArray, ChangeLinkA or ChangeLinkB picks this segment.
			child.gameObject.SetActiveRecursively(false);					
		}		
		
	}
	
	
	// Use this for initialization
	public void Start () {
		
		// Managers are initialized first because the font, text and window lookups below read from
		// them.
		GameManager.Initialize();
		TextLibrary.Initialize();
		WindowManager.Initialize();
		
		SetStyleFont(style, FontsManager.FONT_BIG);
		SetStyleFont(styleScore, FontsManager.FONT_SMALL);
		
		guiTextLoading.font = style.font;
		guiTextGameOver.font = style.font;
		guiTextLevel.font = style.font;
		
		// Components are fetched by name, so each GUIText object must carry a FadeGUIText
		// component.
		guiLoading		= (FadeGUIText)guiTextLoading.transform.GetComponent("FadeGUIText");
		guiGameOver		= (FadeGUIText)guiTextGameOver.transform.GetComponent("FadeGUIText");
		guiLevel		= (FadeGUIText)guiTextLevel.transform.GetComponent("FadeGUIText");

		guiLoading.SetText(TextLibrary.GetString(TextLibrary.TEXT_LOADING));
		guiGameOver.SetText(TextLibrary.GetString(TextLibrary.TEXT_GAME_OVER));
		guiLoading.SetColorOn();
		
		// Snapshot taken before play so a retry can restore it; desireScore starts equal so no
		// score counting happens until something raises it.
		initLevelCoins = GameManager.currentCoins;
		initLevelScore = GameManager.currentScore;
		desireScore = initLevelScore;
		

		
		effectFlow.gameObject.SetActiveRecursively(false);

		// Mesh height used to lift the flow effect by half its size while the push area is held.
		effectFlowBoundY = effectFlowMesh.renderer.bounds.max.y - effectFlowMesh.renderer.bounds.min.y;
		
		backgroundLevel.transform.position	= baseLevel.transform.position;

		backgroundHeightpre	= backgroundLevel.renderer.bounds.max.y - backgroundLevel.renderer.bounds.min.y;		
		
		// Chooses how many segments the level has and which child indices are eligible; for
		// example level 3 uses 4 segments drawn from indices 2 to 16, and from level 10 on the
		// range extends to the last child.
		if(GameManager.currentLevel == 1){
			numOfLinks		= 3;
			linkRangeInit	= 8;
			linkRangeFinal	= 13;	
		}
		else if(GameManager.currentLevel == 2){
			numOfLinks		= 3;
			linkRangeInit	= 6;
			linkRangeFinal	= 15;			
		}
		else if(GameManager.currentLevel == 3){
			numOfLinks		= 4;
			linkRangeInit	= 2;
			linkRangeFinal	= 17;			
		}	
		else if(GameManager.currentLevel == 4){
			numOfLinks		= 4;
			linkRangeInit	= 0;
			linkRangeFinal	= 20;
		}	
		else if(GameManager.currentLevel == 5){
			numOfLinks		= 5;
			linkRangeInit	= 0;
			linkRangeFinal	= 25;
		}	
		else if(GameManager.currentLevel == 6){
			numOfLinks		= 5;
			linkRangeInit	= 10;
			linkRangeFinal	= 30;
		}
		else if(GameManager.currentLevel == 7){
			numOfLinks		= 6;
			linkRangeInit	= 0;
			linkRangeFinal	= 40;
		}		
		else if(GameManager.currentLevel == 8){
			numOfLinks		= 6;
			linkRangeInit	= 10;
			linkRangeFinal	= 45;
		}	
		else if(GameManager.currentLevel == 9){
			numOfLinks		= 7;
			linkRangeInit	= 0;
			linkRangeFinal	= 50;
		}	
		else if(GameManager.currentLevel == 10){
			numOfLinks		= 7;
			linkRangeInit	= 10;
			linkRangeFinal	= this.linksInSimulator;
		}	
		else if(GameManager.currentLevel == 11){
			numOfLinks		= 8;
			linkRangeInit	= 10;
			linkRangeFinal	= this.linksInSimulator;
		}	
		else if(GameManager.currentLevel == 12){
			numOfLinks		= 8;
			linkRangeInit	= 20;
			linkRangeFinal	= this.linksInSimulator;
		}
		else if(GameManager.currentLevel == 13){
			numOfLinks		= 9;
			linkRangeInit	= 15;
			linkRangeFinal	= this.linksInSimulator;
		}
		else if(GameManager.currentLevel == 14){
			numOfLinks		= 9;
			linkRangeInit	= 25;
			linkRangeFinal	= this.linksInSimulator;
		}				
		else if(GameManager.currentLevel >= 15 && GameManager.currentLevel < 20){
			numOfLinks		= 10;
			linkRangeInit	= 10;
			linkRangeFinal	= this.linksInSimulator;
		}
		else if(GameManager.currentLevel >= 20 && GameManager.currentLevel <= 25){
			numOfLinks		= 11;
			linkRangeInit	= 20;
			linkRangeFinal	= this.linksInSimulator;
		}
		else if(GameManager.currentLevel > 20){
			numOfLinks		= 12;
			linkRangeInit	= 20;
			linkRangeFinal	= this.linksInSimulator;
		}

		
		blobCount	= 0;
		
		// Every level starts by fading in from the full-screen fade texture.
		state				= STATE_START_FADE;
		
		aquaEffect = false;
		
		requestExitHelp		= false;
		requestExitGame		= false;
		requestWindowGameOver	= false;
		
		// Gravity stays off until LevelFade, so the firefly hangs at its spawn point during fade,
		// help and ready screens.
		fireFly.rigidbody.useGravity	= false;

		if(Config.LITE_VERSION)
			fireFlySpawnY	= 6;
		else fireFlySpawnY	= 4;
		
		ITEM_ACTIVE_JET_WATER		= false;
		ITEM_ACTIVE_ARMOUR_SOLID	= false;
		ITEM_ACTIVE_SNAP_CHRISTALS	= false;
		ITEM_ACTIVE_POWER_BOUND		= false;
		ITEM_ACTIVE_HYPER_GRAVITY	= false;
		ITEM_ACTIVE_SUPER_JUMP		= false;
		ITEM_ACTIVE_FREE_FLY		= false;
		ITEM_ACTIVE_FLOW			= false;
		
		// The firefly's component object stays inactive until the playing state switches it on
		// each frame.
		fireFly.gameObject.GetComponent("Firefly").gameObject.active	= false;

		guiGameOver.SetColorOff();
		guiLevel.SetColorOff();
		
		guiWidth		= Screen.width;
		guiHeigth		= Screen.height;
		
		// Stretches the fade texture over the whole screen so it can cover the scene during fades.
		guiFade.guiTexture.pixelInset		= new Rect(0,0,guiWidth, guiHeigth);
		
		if(Config.LITE_VERSION)
			guiHelp.guiTexture.pixelInset		= new Rect(0,0,guiWidth, guiHeigth);
		else guiHelp.guiTexture.pixelInset		= new Rect(0,0,guiWidth, guiHeigth);
			
		requestExitFade		= false;

		// Looked up by name in the scene; SetPushAreaType and the double-child helpers dereference
		// these, so all six objects must exist.
		pushAreaNormal		= GameObject.Find("PushAreaNormal");
		pushAreaMini		= GameObject.Find("PushAreaMini");
		pushAreaDouble		= GameObject.Find("PushAreaDouble");

		guiTouchPadNormal	= GameObject.Find("PadTextureNormal");
		guiTouchPadMini		= GameObject.Find("PadTextureMini");
		guiTouchPadDouble	= GameObject.Find("PadDoubleTexture");

		DesactiveChildrenDouble();

		velocitySpeedY	= velocityNormal;

		// Must be assigned before SetPushAreaType, which calls guiChange to match the touch pad to
		// the chosen push area type.
		guiChange	= (GuiTouchPosScreen)guiTouchPadGroup.GetComponent("GuiTouchPosScreen");		

		SetPushAreaType(PUSHAREA_TYPE_NORMAL);

		// Instantiate Links
		linkAID		= -1;
		linkBID		= -1;

		OnReserveArray();

		// Activates the two chosen segments and caches their backgrounds, which ResetLevel needs
		// for stacking.
		LinkA				= this.transform.GetChild(linkAID);
		LinkA.gameObject.SetActiveRecursively(true);
		backgroundA			= LinkA.GetChild(0);
		
		LinkB				= this.transform.GetChild(linkBID);
		LinkB.gameObject.SetActiveRecursively(true);
		backgroundB			= LinkB.GetChild(0);
		
		ResetLevel();
		
		// Segment B is placed above A by ResetLevel, so it starts as the upper one and
		// distToChange is measured from B's background.
		currentLink = LINK_B;
		SetDisToSwap();
		
		ResetVelocity();

		// Measured after SetPushAreaType and ResetLevel, so it uses the normal push area's height.
		halfPlatformHeight = (currentPushArea.renderer.bounds.max.y - currentPushArea.renderer.bounds.min.y)/2;

		finishGameY		= GameObject.Find("FinishGame");
		
		blobLifetime	= 10;

		pushAreaEffect.gameObject.SetActiveRecursively(true);
		pushEffect			= (ParticleEmitter)pushAreaEffect.GetComponent(typeof(ParticleEmitter));
		
		pushAreaPushed	= false;
		
		itemsAtOnceMoreThan2	= false;
		firstBlobInvoked		= false;
		
		batThisLevel	= 0;
		spiderThisLevel	= 0;
		glassThisLevel	= 0;
		itemsAtOnce		= 0;

		// Achievement checks run every 3 seconds after a 5 second delay, but only if the network
		// was reachable when the level started.
		allowCheckAchievement = (Application.internetReachability != NetworkReachability.NotReachable);		
		if(allowCheckAchievement)
			InvokeRepeating("CheckAchievement",5, 3);
		
		// The help screen closes on its own after 5 seconds if the player has not tapped it.
		Invoke("ExitHelp", 5);
	}
	
	/// <summary>
	/// Puts everything at its start position: platform at 0, firefly at spawn height and X 0,
	/// camera at 4.3, push area group at a build-specific height, and the two segments stacked so B
	/// starts at the top of A's background.
	/// </summary>
	public void ResetLevel(){
	
		levelCount = 0;
		
		// Stops the firefly and turns gravity off so it does not fall while being moved.
		ParalizedPhysics();
		
		SetPushAreaType(PUSHAREA_TYPE_NORMAL);
		DesactiveChildrenDouble();
		
		fireFly.gameObject.GetComponent("Firefly").gameObject.active	= false;
		
		float posPlataformY 	= 0;
		SetPositionY(platform.transform, posPlataformY);
		
		float posFireFlyY		= fireFlySpawnY;
		SetPositionY(fireFly.transform, posFireFlyY);
		
		float posFireFlyX		= 0;
		SetPositionX(fireFly.transform, posFireFlyX);
		
		float posCameraY		= 4.3f;
		SetPositionY(mainCamera.transform, posCameraY);
		
		if(Config.LITE_VERSION){
			maxDistanCameraToPlatform	= 3;
		
			float posTouchAreaY		= 1.3f;
			SetPositionY(pushAreaGroup.transform, posTouchAreaY);		
		}
		else{
		
			maxDistanCameraToPlatform	= 4.4f;
		
			float posTouchAreaY		= 0.07f;
			SetPositionY(pushAreaGroup.transform, posTouchAreaY);
		}
		
		float posBackground		= backgroundHeightpre;
		SetPositionY(LinkA.transform, posBackground);
		
		// Reads A's bounds after A has moved, so B is stacked directly on A's new top edge.
		float posBackgroundTop		= backgroundA.renderer.bounds.max.y;
		SetPositionY(LinkB.transform, posBackgroundTop);
		
	}
	
	/// <summary>
	/// Vector3 is a value type, so the position is copied, changed and written back; changing
	/// transform.position.x directly is not allowed.
	/// </summary>
	private static void SetPositionX(Transform target, float x){
		Vector3 position	= target.position;
		position.x			= x;
		target.position		= position;
	}
	
	private static void SetPositionY(Transform target, float y){
		Vector3 position	= target.position;
		position.y			= y;
		target.position		= position;
	}
	
	private static void SetPositionZ(Transform target, float z){
		Vector3 position	= target.position;
		position.z			= z;
		target.position		= position;
	}
	
	/// <summary>
	/// Fills the pool with every index in [linkRangeInit, linkRangeFinal) and removes two distinct
	/// random ones for A and B; for example level 1 fills 8..12, takes two, and leaves three in the
	/// pool.
	/// </summary>
	public void OnReserveArray(){

		int myArraySize	= linkRangeFinal - linkRangeInit;
		
		onReserve	= new Array(myArraySize);
		
		for (int i = 0; i < onReserve.length; i++){ 
			onReserve[i]	= (linkRangeInit+i);
		}

		// Random.Range with int arguments excludes the upper bound, so the index is always a valid
		// pool slot.
		int randA		= Random.Range(0, onReserve.length);
		linkAID			= (int)onReserve[randA];
		
		 onReserve.RemoveAt(randA);

		int randB		= Random.Range(0, onReserve.length);
		linkBID			= (int)onReserve[randB];
		
		onReserve.RemoveAt(randB);
		
	}
	
	
	/// <summary>
	/// When the firefly climbs more than distToChange above the upper background's origin, the
	/// lower segment is hidden, swapped for a random pool segment, placed on top, and becomes the
	/// new upper one; for example a 20-unit background gives a threshold of 8.2.
	/// </summary>
	public void CheckSwapLinks(){
		
		
		if(currentLink == LINK_A){
			if(fireFly.transform.position.y - backgroundA.transform.position.y > distToChange){
				// Hidden before ChangeLinkB trades its index back into the pool, so the outgoing
				// segment does not stay visible.
				LinkB.gameObject.SetActiveRecursively(false);
				ChangeLinkB();
				
				float posBackgroundTop		= backgroundA.renderer.bounds.max.y;
				SetPositionY(LinkB.transform, posBackgroundTop);
				
				SwapLinks();
				
				levelCount++;
			}
		}
		else{
			if(fireFly.transform.position.y - backgroundB.transform.position.y > distToChange){

				LinkA.gameObject.SetActiveRecursively(false);
				ChangeLinkA();
				
				float posBackgroundTop		= backgroundB.renderer.bounds.max.y;
				SetPositionY(LinkA.transform, posBackgroundTop);				
				
				SwapLinks();

				levelCount++;
			}
		}
		
		
	}
	
	/// <summary>
	/// Flips which segment is upper and recomputes the swap threshold from that segment's
	/// background.
	/// </summary>
	public void SwapLinks(){
		
		currentLink = (currentLink != LINK_A ? LINK_A : LINK_B);

		SetDisToSwap();
		
	}
	
	public void SetDisToSwap(){
		
		if(currentLink == LINK_A)
			backgroundHeight	= backgroundA.renderer.bounds.max.y - backgroundA.renderer.bounds.min.y;
		else backgroundHeight	= backgroundB.renderer.bounds.max.y - backgroundB.renderer.bounds.min.y;

		// The 0.41 factor means a swap happens a little before the player reaches the middle of
		// the upper background.
		distToChange	= backgroundHeight * 0.41f;
		
	}
	
	/// <summary>
	/// Trades A's index with a random pool entry, so the pool keeps its size and the new segment
	/// can never be one that is already active.
	/// </summary>
	public void ChangeLinkA(){

		
		int posRand		= Random.Range(0, onReserve.length);
		int prevID		= (int)onReserve[posRand];
		
		onReserve[posRand]	= linkAID;

		
		linkAID				= prevID;
		
		LinkA				= this.transform.GetChild(linkAID);
		LinkA.gameObject.SetActiveRecursively(true);
		
		backgroundA			= LinkA.GetChild(0);

	}
	
	
	public void ChangeLinkB(){
		
		int posRand		= Random.Range(0, onReserve.length);
		int prevID		= (int)onReserve[posRand];

		onReserve[posRand]	= linkBID;
		
		linkBID				= prevID;
		
		LinkB				= this.transform.GetChild(linkBID);
		LinkB.gameObject.SetActiveRecursively(true);
		
		backgroundB			= LinkB.GetChild(0);
		
	}

	
	// Update is called once per frame
	public void Update () {
	
		// Death line: two units below the platform's bottom edge; the firefly dies once its body's
		// bottom falls under it.
		boundsAreaY		= platform.renderer.bounds.min.y - 2;

		boundsFireFly	= fireFlyBody.renderer.bounds.min.y;
						
		if(blobCount >= 20000)
			blobCount = 0;

		// With the double push area, the last child's top is used for the touch area height.
		if(statePlatform == PUSHAREA_TYPE_DOUBLE){

			int touchAreaChilds		= pushAreaDouble.transform.childCount;
			
  			for( int i = 0; i < touchAreaChilds; ++i ){
				Transform touchAreaChild = pushAreaDouble.transform.GetChild( i );
				if(touchAreaChild.gameObject)
					boundsTouchAreaY	= touchAreaChild.renderer.bounds.max.y - halfPlatformHeight;
			}
		}
		else boundsTouchAreaY	= currentPushArea.renderer.bounds.max.y - halfPlatformHeight;
		
		// Platform and push effect are switched off every frame and switched back on only in
		// frames where a touch hits a push area.
		platform.gameObject.active			= false;
		
		pushAreaEffect.gameObject.SetActiveRecursively(false);
		pushAreaPushed	= false;

		switch(state){
		
			case(STATE_START_FADE):
				// Fades the cover and loading text out, then moves to the help screen once the
				// fade is complete.
				if(!requestExitFade){
					if(!guiFade.IsFadeOffCompleted()){
						guiFade.FadeOff();
						guiLoading.FadeOff();
					}else state	= STATE_SHOW_HELP;
				}
				
			break;
			
			// A tap on the help texture, or the timed ExitHelp call, starts fading the help out;
			// when that finishes the level text appears and the state becomes READY.
			case(STATE_SHOW_HELP):
				if(guiHelp.CheckHitTexture()){
					EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
					requestExitHelp	= true;
				}

				
				if(requestExitHelp)	
					if(!guiHelp.IsFadeOffCompleted())
						guiHelp.FadeOff();
					else{	
						requestExitHelp	= false;
						guiLevel.SetColorOn();
						state = STATE_READY;
					}
				
				if((Input.GetKeyDown(KeyCode.Escape)) || guiExit.CheckHitTexture())
					state	= STATE_BACK_TO_MENU;
			
			break;
			
			case(STATE_READY):

				// Rebuilt every frame from the localized "level" text, the level number and the
				// touch prompt.
				guiLevel.guiText.text	= TextLibrary.GetString(TextLibrary.TEXT_LEVEL)+GameManager.currentLevel+"\n\n"+TextLibrary.GetString(TextLibrary.TEXT_TOUCH_SCREEN);
				
				// Any frame with the primary button held starts play through LevelFade.
				if(Input.GetMouseButton(0))
					LevelFade();
				
				if((Input.GetKeyDown(KeyCode.Escape)) || guiExit.CheckHitTexture())
					state	= STATE_BACK_TO_MENU;
			
			break;
			
			case(STATE_PLAYING):

				// Re-enabled every frame because pause, death and top states disable it.
				fireFly.gameObject.GetComponent("Firefly").gameObject.active	= true;
				
				float boundsTouchArea	= boundsTouchAreaY;
				
				// Keeps the platform's height locked to the push area as it scrolls; only its X
				// follows the touch.
				SetPositionY(platform.transform, boundsTouchArea);
				
				// Escape or the exit texture sets the flag here, and the else branch below turns
				// it into a pause in the same frame.
				if((Input.GetKeyDown(KeyCode.Escape)) || guiExit.CheckHitTexture()){
					EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
					requestExitGame	= true;
				}				
				
				if(!requestExitGame){

					RaycastHit hit = new RaycastHit();
		
					if(Input.GetMouseButton(0)){

				        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, layerMask)){
							
							GameObject go	= hit.transform.gameObject;
						
							// A touch on a push area enables the platform at the touched X and
							// places the push effect half a unit above the touch area line.
							if(go.tag == "pushArea"){
								
								pushAreaPushed	= true;
								
								 platform.active = true;
								
								pushAreaEffect.gameObject.SetActiveRecursively(true);
	
								float posX 	= hit.point.x;
								SetPositionX(platform.transform, posX);
								
								int posZ 	= 0;
								SetPositionZ(platform.transform, posZ);
								
								
								float posTouchAreaX		= platform.transform.position.x;
								SetPositionX(pushAreaEffect.transform, posTouchAreaX);
								
								int posTouchAreaZ		= -1;
								SetPositionZ(pushAreaEffect.transform, posTouchAreaZ);
								
								float posTouchAreaY		= boundsTouchAreaY + 0.5f;
								SetPositionY(pushAreaEffect.transform, posTouchAreaY);
								
								// Only the first frame of a press schedules a blob; LaunchBlob
								// then keeps rescheduling itself while the area is pressed and the
								// aqua effect is on.
								if(aquaEffect){
									
									if(!firstBlobInvoked){
										Invoke("LaunchBlob", blobCountMOD);
										firstBlobInvoked = true;
									}
								}
								else firstBlobInvoked = false;								
								
								// While held, the flow effect targets the platform height plus
								// half the flow mesh height.
								if(flowEffect){
									desiredFlowY	= platform.transform.position.y + effectFlowBoundY/2;
								}
							}
							else firstBlobInvoked = false;
						}
						
					}
					else {
						firstBlobInvoked	= false;
						
						if(flowEffect){
							// When released, the flow effect eases down to 0.2 above the platform.
							desiredFlowY	= platform.transform.position.y + 0.2f;
						}
					}
					
					// The flow effect follows the platform's X when active; when inactive it is
					// snapped to the platform's height so it starts from there next time.
					if(flowEffect){
	
						effectFlow.gameObject.SetActiveRecursively(true);
						
						float posFlow			= platform.transform.position.x;
						SetPositionX(effectFlow.transform, posFlow);
						
					}
					else{
						effectFlow.gameObject.SetActiveRecursively(false);
						
						float posFlow		= platform.transform.position.y;
						SetPositionY(effectFlow.transform, posFlow);
					}
						
					// Moves the flow effect toward desiredFlowY at velocityFlow units per second
					// and clamps on overshoot; for example velocityFlow 5 at 0.02 s per frame
					// steps 0.1, and a 0.05 gap snaps straight to the target.
					if(desiredFlowY >= effectFlow.transform.position.y){
						
						float posFlow		= effectFlow.transform.position.y + velocityFlow*Time.deltaTime;
						SetPositionY(effectFlow.transform, posFlow);						
		
						if(desiredFlowY <= effectFlow.transform.position.y){
							
							posFlow		= desiredFlowY;
							SetPositionY(effectFlow.transform, posFlow);	
						}
						
					}
					else{
						
						float posFlow		= effectFlow.transform.position.y - velocityFlow*Time.deltaTime;
						SetPositionY(effectFlow.transform, posFlow);	
						
						if(desiredFlowY >= effectFlow.transform.position.y){
							
							posFlow		= desiredFlowY;
							SetPositionY(effectFlow.transform, posFlow);	
						}						
						
					}				
	
		
					// Keyboard shortcuts that switch push area type directly.
					if(Input.GetKey(KeyCode.Q))
						SetPushAreaType(PUSHAREA_TYPE_NORMAL);
					
					if(Input.GetKey(KeyCode.W))
						SetPushAreaType(PUSHAREA_TYPE_MINI);
					
					if(Input.GetKey(KeyCode.E))
						SetPushAreaType(PUSHAREA_TYPE_DOUBLE);
					
					
					// A fresh press on a touch collider forwards an impact to the
					// ImpactManagerForComplex on that collider's parent.
					if(Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, layerMask)){
	
						GameObject go	= hit.transform.gameObject;
					
						if(go.tag == "touchCollider"){
							
							ImpactManagerForComplex imp	= (ImpactManagerForComplex)hit.transform.parent.GetComponent("ImpactManagerForComplex");
							
							imp.ReceivingImpact();

						}	
					}
					
					// Until levelCount reaches numOfLinks-1 segments keep recycling; after that,
					// once the camera passes the upper segment's swap threshold, the closing
					// background is placed on top of it and the top piece 4 units above that.
					if(numOfLinks <= linkRangeFinal){
						if(levelCount >= numOfLinks-1){

							if(currentLink == LINK_A){
								if(mainCamera.transform.position.y - backgroundA.transform.position.y > distToChange){
	
									float backgroundYpos		= backgroundA.renderer.bounds.max.y;
									SetPositionY(backgroundLevel.transform, backgroundYpos);
									
									float topLevelYpos	= backgroundLevel.renderer.bounds.max.y + 4;
									SetPositionY(topLevel.transform, topLevelYpos);
	
									int posZ				= 0;
									SetPositionZ(backgroundLevel.transform, posZ);
									
									int topPosZ				= 6;
									SetPositionZ(topLevel.transform, topPosZ);										
									
								}
							}
							else{
								if(mainCamera.transform.position.y - backgroundB.transform.position.y > distToChange){
									
									float backgroundYpos		= backgroundB.renderer.bounds.max.y;
									SetPositionY(backgroundLevel.transform, backgroundYpos);
									
									float topLevelYpos	= backgroundLevel.renderer.bounds.max.y + 4;
									SetPositionY(topLevel.transform, topLevelYpos);
	
									int posZ				= 0;
									SetPositionZ(backgroundLevel.transform, posZ);
									
									int topPosZ				= 6;
									SetPositionZ(topLevel.transform, topPosZ);
								}
							}

						}
						else
							CheckSwapLinks();
					}
					
					// Falling below the death line ends the run through Die.
					if(boundsFireFly < boundsAreaY)
						Die();

					// Below the top, the push area group and camera scroll upward at
					// velocitySpeedY per second; at the top, only the camera keeps rising until it
					// reaches the finish marker, and the touch pads are hidden.
					if(!Firefly.isOnTop){
						
						float velocity		= (velocitySpeedY) * Time.deltaTime;
						
						float touchAreaPosY		= pushAreaGroup.transform.position.y + velocity;
						SetPositionY(pushAreaGroup.transform, touchAreaPosY);
						
						float cameraPosY		= mainCamera.transform.position.y + velocity;
						SetPositionY(mainCamera.transform, cameraPosY);	
						
					}
					else{
						
						if(finishGameY.transform.position.y > mainCamera.transform.position.y){
							
							float velocity		= (velocitySpeedY) * Time.deltaTime;							
							
							float cameraPosY		= mainCamera.transform.position.y + velocity;
							SetPositionY(mainCamera.transform, cameraPosY);
	
						}
						
						if(guiTouchPadGroup.active){
						
							guiTouchPadGroup.SetActiveRecursively(false);
							guiTouchPadGroup.active		= false;
						
						}
						
					}
				}
				else{
					// Pausing freezes the firefly and sets timeScale to 0; WindowBackToMenu
					// restores it to 1.
					state = STATE_PAUSED;
					requestExitGame	= false;
					ParalizedPhysics();
					Time.timeScale	= 0;
				}

				// Runs on every playing frame, paused frame included, so score counting continues
				// during the frame the pause is entered.
				UpdateScore();

				// Keeps the push area and camera within reach of the firefly while it has not
				// reached the top.
				if(!Firefly.isOnTop)
					CheckPoisiton();
				
				break;
				
			case(STATE_DIE):
				
				if(guiTouchPadGroup.active){
						
					guiTouchPadGroup.SetActiveRecursively(false);
					guiTouchPadGroup.active		= false;
					
				}				
				
				// Until the game-over text has faded in, the firefly is hidden, effects are
				// cleared and music is stopped; afterwards the window request is scheduled once,
				// and the flag stops it being scheduled again every frame.
				if(!guiGameOver.IsFadeOnCompleted()){
					fireFly.gameObject.SetActiveRecursively(false);
					
					fireFly.gameObject.GetComponent("Firefly").gameObject.active	= false;
					
					guiGameOver.FadeOn();
					flowEffect	= false;
					aquaEffect	= false;
					effectFlow.gameObject.SetActiveRecursively(false);
					
					MusicManager.Stop();
				}
				else if(!requestWindowGameOver){
					requestWindowGameOver	= true;
					Invoke("RequestWindowGameOver", 2);
				}
				
				break;
				
			// Effects and music are cleared each paused frame; OnGUI shows the back-to-menu
			// window.
			case(STATE_PAUSED):
				flowEffect	= false;
				aquaEffect	= false;
				effectFlow.gameObject.SetActiveRecursively(false);
				
				MusicManager.Stop();
				fireFly.gameObject.GetComponent("Firefly").gameObject.active	= false;
				break;
				
			// Fades the cover in with the loading text and then reloads the levels scene.
			case(STATE_RESTART):
				if(!guiFade.IsFadeOnCompleted()){
					guiLoading.SetColorOn();
					guiFade.FadeOn();
				}
				else
					Application.LoadLevel(GameManager.LOAD_LEVELS);
				break;
			
			// Fades the cover in and then loads the menu scene.
			case(STATE_BACK_TO_MENU):
				if(!guiFade.IsFadeOnCompleted())
					guiFade.FadeOn();
				else{
					
					Application.LoadLevel(GameManager.LOAD_MENU);
				}
			
				break;
				
			// Reaching the top freezes the firefly and hides the pads; OnGUI shows the save
			// window.
			case(STATE_TOP):
				fireFly.gameObject.GetComponent("Firefly").gameObject.active	= false;
				ParalizedPhysics();
				
				if(guiTouchPadGroup.active){
					
					guiTouchPadGroup.SetActiveRecursively(false);
					guiTouchPadGroup.active		= false;
					
				}	
			
				break;
			
			case(STATE_RANKING):
				ParalizedPhysics();
			
				break;
			
			// Hides the touch pads and destroys their group.
			case(STATE_RETRY):
				if(guiTouchPadGroup.active){
					
					guiTouchPadGroup.SetActiveRecursively(false);
					guiTouchPadGroup.active		= false;
					
					Destroy(guiTouchPadGroup);
				}
				
				break;
		}
		
	}
	
	/// <summary>
	/// Hides the level text, enables gravity and starts play.
	/// </summary>
	public void LevelFade(){
		
		guiLevel.SetColorOff();
		guiLevel.gameObject.active	= false;

		InitianlizePhysics();
		
		state	= STATE_PLAYING;
		
	}

	public void ResetVelocity(){
		velocitySpeedY	= velocityNormal;
	}
	
	/// <summary>
	/// Speeds scrolling by 10% for itemEffectTime; for example 2 becomes 2.2, and ResetVelocity
	/// later sets it back to velocityNormal rather than dividing, so stacked boosts all end at the
	/// first reset.
	/// </summary>
	public void AumentPosition(){
		velocitySpeedY *= 1.1f;
		
		Invoke("ResetVelocity", itemEffectTime);
	}
	
	/// <summary>
	/// Slows scrolling by 10% for itemEffectTime, then ResetVelocity restores velocityNormal.
	/// </summary>
	public void minVelocityPosition(){
		velocitySpeedY /= 1.1f;
		
		Invoke("ResetVelocity", itemEffectTime);
	}	
	
	/// <summary>
	/// Deactivates every push area and pad, then activates only the chosen type and syncs the touch
	/// pad layout; MINI and DOUBLE cancel any pending ResetPushArea before rescheduling it, so a
	/// new pickup restarts the timer.
	/// </summary>
	public void SetPushAreaType(int _type){

		statePlatform	= _type;
		
		pushAreaNormal.active 	= false;
		pushAreaMini.active 	= false;
		pushAreaDouble.active 	= false;
		
		guiTouchPadNormal.active	= false;
		guiTouchPadMini.active 		= false;
		guiTouchPadDouble.active 	= false;
		
		switch(statePlatform){
			
			case(PUSHAREA_TYPE_NORMAL):
					
					pushAreaNormal.active 	= true;
					pushAreaMini.active 	= false;
					pushAreaDouble.active 	= false;
					
					guiTouchPadNormal.active 	= true;
					guiTouchPadMini.active 		= false;
					guiTouchPadDouble.active 	= false;
					DesactiveChildrenDouble();
					
					currentPushArea	= pushAreaNormal;
					currentGUITouchPad = guiTouchPadNormal;
					guiChange.SetValuesToNormal();
					break;
			
			case(PUSHAREA_TYPE_MINI):
					
					pushAreaNormal.active 	= false;
					pushAreaMini.active 	= true;
					pushAreaDouble.active 	= false;
					
					guiTouchPadNormal.active 	= false;
					guiTouchPadMini.active 		= true;
					guiTouchPadDouble.active 	= false;
					DesactiveChildrenDouble();
					
					currentPushArea	= pushAreaMini;
					currentGUITouchPad = guiTouchPadMini;
					guiChange.SetValuesToMini();
					CancelInvoke("ResetPushArea");
					Invoke("ResetPushArea", itemEffectTime);
					break;
			
			case(PUSHAREA_TYPE_DOUBLE):
					
					pushAreaNormal.active 	= false;
					pushAreaMini.active 	= false;
					pushAreaDouble.active 	= true;
					
					guiTouchPadNormal.active 	= false;
					guiTouchPadMini.active 		= false;
					guiTouchPadDouble.active 	= true;
					ActiveChildrenDouble();
					
					currentPushArea	= pushAreaDouble;
					currentGUITouchPad = guiTouchPadDouble;
					guiChange.SetValuesToDouble();
					
					CancelInvoke("ResetPushArea");
					Invoke("ResetPushArea", itemEffectTime);
					break;
					
		}
	}
	
	/// <summary>
	/// Returns to the normal push area when the timed item ends, except after death or on the retry
	/// screen.
	/// </summary>
	public void ResetPushArea(){
		
		if(state != STATE_RETRY && state != STATE_DIE)
			SetPushAreaType(PUSHAREA_TYPE_NORMAL);
		
	}
	
	/// <summary>
	/// Raises the push area group so the firefly is never more than maxDistanFireflyToPlatform
	/// above it (half that under free fly), then places the camera above the group and scales the
	/// push particles' upward speed to the climb; for example a 0.1 climb gives 2 + 0.1 × 20 = 4.
	/// </summary>
	public void CheckPoisiton(){

		float curPos	= pushAreaGroup.transform.position.y;
		
		if(!ITEM_ACTIVE_FREE_FLY){

			if(maxDistanFireflyToPlatform < (fireFly.transform.position.y - pushAreaGroup.transform.position.y)){
	
				float posTouchAreaY	= fireFly.transform.position.y - maxDistanFireflyToPlatform;
				SetPositionY(pushAreaGroup.transform, posTouchAreaY);
				
			}
		}
		else{
			if((maxDistanFireflyToPlatform/2) < (fireFly.transform.position.y - pushAreaGroup.transform.position.y)){
	
				float posTouchAreaY	= fireFly.transform.position.y - (maxDistanFireflyToPlatform/2);
				SetPositionY(pushAreaGroup.transform, posTouchAreaY);	
			}
			
		}
		
		float posCameraY	= maxDistanCameraToPlatform + pushAreaGroup.transform.position.y;
		SetPositionY(mainCamera.transform, posCameraY);
		
	
		float difPos	= curPos - pushAreaGroup.transform.position.y;

		float velocityPos	= 2 + (Mathf.Abs(difPos) *20);

		Vector3 pushVelocity	= pushEffect.localVelocity;
		pushVelocity.y			= velocityPos;
		pushEffect.localVelocity	= pushVelocity;

	}

	/// <summary>
	/// Deactivates each child of the double push area and of the double touch pad, leaving the
	/// parents' own state to the caller.
	/// </summary>
	public void DesactiveChildrenDouble(){
		
		int touchAreaChilds		= pushAreaDouble.transform.childCount;
		
  		for( int i = 0; i < touchAreaChilds; ++i ){
			Transform touchAreaChild = pushAreaDouble.transform.GetChild( i );
			if(touchAreaChild.gameObject)
				touchAreaChild.gameObject.active = false;
		}
		
		int guiTouchPadDoubleChilds		= guiTouchPadDouble.transform.childCount;		
		
  		for( int i = 0; i < guiTouchPadDoubleChilds; ++i ){

			Transform guiTouchPadDoubleChild = guiTouchPadDouble.transform.GetChild( i );
			if(guiTouchPadDoubleChild.gameObject){
				guiTouchPadDoubleChild.gameObject.active = false;
			}
		}
		
	}	
	
	/// <summary>
	/// Counterpart of DesactiveChildrenDouble, activating each child of both double objects.
	/// </summary>
	public void ActiveChildrenDouble(){
		
		int touchAreaChilds		= pushAreaDouble.transform.childCount;
		
  		for( int i = 0; i < touchAreaChilds; ++i ){
			Transform touchAreaChild = pushAreaDouble.transform.GetChild( i );
			if(touchAreaChild.gameObject)
				touchAreaChild.gameObject.active = true;
		}
		
		int guiTouchPadDoubleChilds		= guiTouchPadDouble.transform.childCount;			
		
  		for( int i = 0; i < guiTouchPadDoubleChilds; ++i ){

			Transform guiTouchPadDoubleChild = guiTouchPadDouble.transform.GetChild( i );
			if(guiTouchPadDoubleChild.gameObject)
				guiTouchPadDoubleChild.gameObject.active = true;
		}		
	}

	/// <summary>
	/// Calls AlphaColorOn on each double pad child when the double area is active, otherwise on the
	/// current pad; each must carry a FadeTexture component.
	/// </summary>
	public void GuiPadTouchAlphaColorOn(){
		
		if(statePlatform == PUSHAREA_TYPE_DOUBLE){
			int guiTouchPadDoubleChilds		= guiTouchPadDouble.transform.childCount;		
					
			for( int i = 0; i < guiTouchPadDoubleChilds; ++i ){		
				Transform guiTouchPadDoubleChild = guiTouchPadDouble.transform.GetChild( i );
				if(guiTouchPadDoubleChild.gameObject){
					FadeTexture fT						= (FadeTexture)guiTouchPadDoubleChild.transform.GetComponent("FadeTexture");
					fT.AlphaColorOn();
				}
			}
		}
		else{
			FadeTexture fT						= (FadeTexture)currentGUITouchPad.transform.GetComponent("FadeTexture");
			fT.AlphaColorOn();
		}
		
	}

	public void GuiPadTouchAlphaColorOff(){
		
		if(statePlatform == PUSHAREA_TYPE_DOUBLE){
			int guiTouchPadDoubleChilds		= guiTouchPadDouble.transform.childCount;		
					
			for( int i = 0; i < guiTouchPadDoubleChilds; ++i ){		
				Transform guiTouchPadDoubleChild = guiTouchPadDouble.transform.GetChild( i );
				if(guiTouchPadDoubleChild.gameObject){
					FadeTexture fT						= (FadeTexture)guiTouchPadDoubleChild.transform.GetComponent("FadeTexture");
					fT.AlphaColorOff();
				}
			}
		}
		else{
			FadeTexture fT						= (FadeTexture)currentGUITouchPad.transform.GetComponent("FadeTexture");
			fT.AlphaColorOff();
		}
		
	}	
	
	/// <summary>
	/// Applies one font from FontsManager to the skin's label, window and button styles.
	/// </summary>
	public void SetSkinFont(GUISkin skin, int fontId){
		skin.label.font		= FontsManager.fonts[fontId];
		skin.window.font	= FontsManager.fonts[fontId];
		skin.button.font	= FontsManager.fonts[fontId];	
	}
	
	public void SetStyleFont(GUIStyle _style, int fontId){
		_style.font		= FontsManager.fonts[fontId];
	}
	
	/// <summary>
	/// Ends the alive streak and switches to the death state; Update handles the fade and the retry
	/// window.
	/// </summary>
	public void Die(){
		
		GameManager.levelCleardAlive	= false;
		GameManager.levelsCompletedAlive	= 0;

		state = STATE_DIE;

	}
	
	/// <summary>
	/// Grants at most one achievement per call, because the checks form an else-if chain; each
	/// grant is recorded in PlayerPrefs and in a static flag so it is not granted again, and the
	/// lite build skips several.
	/// </summary>
	public void CheckAchievement(){
		
		bool awarded = false;
		
		if(state == STATE_PLAYING){
			
			if(!Achievement.UNL_MR_UNTOUCHABLE && GameManager.levelsCompletedAlive == 3){
				
				OpenFeintController.UnlockAchievement(Achievement.ID_MR_UNTOUCHABLE);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_MR_UNTOUCHABLE",	1);
				Achievement.UNL_MR_UNTOUCHABLE	= true;
			}
			else if(!Config.LITE_VERSION && !Achievement.UNL_FIRST_STEPS && GameManager.currentLevel >= 5){
				OpenFeintController.UnlockAchievement(Achievement.ID_FIRST_STEPS);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_FIRST_STEPS",	1);
				Achievement.UNL_FIRST_STEPS	= true;
			}
			else if(!Config.LITE_VERSION && !Achievement.UNL_WELL_COLLECTOR && GameManager.currentCoins >= 200){
				OpenFeintController.UnlockAchievement(Achievement.ID_WELL_COLLECTOR);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_WELL_COLLECTOR",	1);
				Achievement.UNL_WELL_COLLECTOR	= true;
			}
			else if(!Config.LITE_VERSION && !Achievement.UNL_GREAT_COLLECTOR && GameManager.currentCoins >= 1000){
				OpenFeintController.UnlockAchievement(Achievement.ID_GREAT_COLLECTOR);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_GREAT_COLLECTOR",	1);
				Achievement.UNL_GREAT_COLLECTOR	= true;
			}
			else if(!Achievement.UNL_DEVASTATION && glassThisLevel >= 10){
				OpenFeintController.UnlockAchievement(Achievement.ID_DEVASTATION);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_DEVASTATION",	1);
				Achievement.UNL_DEVASTATION	= true;
			}
			else if(!Achievement.UNL_BAT_KILLER && batThisLevel >= 4){
				OpenFeintController.UnlockAchievement(Achievement.ID_BAT_KILLER);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_BAT_KILLER",	1);
				Achievement.UNL_BAT_KILLER	= true;
			}
			else if(!Achievement.UNL_GREDY && itemsAtOnceMoreThan2 == true){
				OpenFeintController.UnlockAchievement(Achievement.ID_GREDY);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_GREDY",	1);
				Achievement.UNL_GREDY	= true;
			}
			else if(!Config.LITE_VERSION && !Achievement.UNL_LONG_ROAD && GameManager.currentLevel >= 10){
				OpenFeintController.UnlockAchievement(Achievement.ID_LONG_ROAD);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_LONG_ROAD",	1);
				Achievement.UNL_LONG_ROAD	= true;
			}
			else if(!Config.LITE_VERSION && !Achievement.UNL_INFINITY && GameManager.currentLevel >= 20){
				OpenFeintController.UnlockAchievement(Achievement.ID_INFINITY);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_INFINITY",	1);
				Achievement.UNL_INFINITY	= true;
			}
			else if(!Achievement.UNL_SPIDER_KILLER && spiderThisLevel >= 2){
				OpenFeintController.UnlockAchievement(Achievement.ID_SPIDER_KILLER);
				awarded = true;
				
				PlayerPrefs.SetInt("UNL_SPIDER_KILLER",	1);
				Achievement.UNL_SPIDER_KILLER	= true;
			}
	
		}			
		
		if(awarded){
			EffectManager.PlaySound(SoundsLibrary.ACHIEVEMENT);
		}
		
	}
	

	/// <summary>
	/// Only gravity is enabled; the firefly's velocity is left as ParalizedPhysics set it.
	/// </summary>
	public void InitianlizePhysics(){
		fireFly.rigidbody.useGravity		= true;
	}
	
	public void ParalizedPhysics(){
		fireFly.rigidbody.velocity			= Vector3.zero;
		fireFly.rigidbody.useGravity		= false;
	}

	/// <summary>
	/// Counts the shown score up toward desireScore by one per call; for example from 40 to 100
	/// takes 60 frames.
	/// </summary>
	public void UpdateScore(){
		
		if(GameManager.currentScore < desireScore)
			if(counter % 1 == 0)
				GameManager.currentScore++;
	}
	
	bool firstBlobInvoked;	
	float blobLifetime ;
	
	bool requestWindowGameOver;
	
	/// <summary>
	/// Runs two seconds after the game-over text fades in; hides that text and switches to the
	/// retry state.
	/// </summary>
	public void RequestWindowGameOver(){
		
		guiGameOver.gameObject.active	= false;
		
		if(GameManager.rankedScore	< GameManager.currentScore)
			state				= STATE_RETRY;
		else state				= STATE_RETRY;
		
	}
	
	/// <summary>
	/// Spawns a blob one unit above the platform with an upward speed of 12, destroys it after
	/// blobLifetime seconds, and reschedules itself only while the push area is pressed and the
	/// aqua effect is on.
	/// </summary>
	public void LaunchBlob(){

		GameObject blobInstance				= (GameObject)GameObject.Instantiate(blobShoot, new Vector3(platform.transform.position.x, platform.transform.position.y + 1, 0), Quaternion.identity);
		EffectManager.PlaySound(SoundsLibrary.BLOB);
		Vector3 blobVelocity				= blobInstance.rigidbody.velocity;
		blobVelocity.y 						= 12;
		blobInstance.rigidbody.velocity		= blobVelocity;
		GameObject.Destroy(blobInstance, blobLifetime);
		
		if(pushAreaPushed  && aquaEffect)
			Invoke("LaunchBlob", blobCountMOD);
	}
	
	bool allowCheckAchievement = false;

	public void ExitHelp(){
		requestExitHelp				= true;
	}
	
	
	/// <summary>
	/// Pause window: "yes" goes to the menu and "no" resumes play with gravity and the touch pads
	/// back on; both restore timeScale, which the pause set to 0.
	/// </summary>
	public void WindowBackToMenu(int windowID){
		GUI.skin	= interfaceSkin;
		SetSkinFont(GUI.skin, FontsManager.FONT_MED);
		
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_BACK_MENU));

		if(GUI.Button(WindowManager.rectButtonYes,	TextLibrary.GetString(TextLibrary.TEXT_YES))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			
			state	= STATE_BACK_TO_MENU;
			Time.timeScale	= 1;
		}
			
		
		if(GUI.Button(WindowManager.rectButtonNo,	TextLibrary.GetString(TextLibrary.TEXT_NO))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			
			InitianlizePhysics();
			state	= STATE_PLAYING;
			guiTouchPadGroup.SetActiveRecursively(true);
			guiTouchPadGroup.active		= true;
			Time.timeScale	= 1;
		}
	}
	
	/// <summary>
	/// "Yes" stores the ranked score and opens the URL built from the score; both buttons go to the
	/// retry state.
	/// </summary>
	public void WindowRanking(int windowID){
		GUI.skin	= interfaceSkin;
		SetSkinFont(GUI.skin, FontsManager.FONT_MED);
		
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_RANKING));

		if(GUI.Button(WindowManager.rectButtonYes,	TextLibrary.GetString(TextLibrary.TEXT_YES))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			
			GameManager.SetRankedScore();
			Application.OpenURL(GameManager.GenerateScoreString());
			state				= STATE_RETRY;
		}
			
		
		if(GUI.Button(WindowManager.rectButtonNo,	TextLibrary.GetString(TextLibrary.TEXT_NO))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			
			state				= STATE_RETRY;
		}
	}
	
	/// <summary>
	/// Restores the level-start score and coins on every draw of the window, then offers restarting
	/// the level or returning to the menu.
	/// </summary>
	public void WindowRetry(int windowID){
		GUI.skin	= interfaceSkin;
		SetSkinFont(GUI.skin, FontsManager.FONT_MED);
		
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_RETRY));
		
		GameManager.currentScore	= initLevelScore;		
		GameManager.currentCoins	= initLevelCoins;

		if(GUI.Button( WindowManager.rectButtonYes, TextLibrary.GetString(TextLibrary.TEXT_YES)) ){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			state	= STATE_RESTART;
		}

		if(GUI.Button(WindowManager.rectButtonNo, TextLibrary.GetString(TextLibrary.TEXT_NO))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			state					= STATE_BACK_TO_MENU;
		}
	}
	
	/// <summary>
	/// "Yes" saves progress and allows continuing before restarting; "no" restarts without saving.
	/// </summary>
	public void WindowSave(int windowID){
		GUI.skin	= interfaceSkin;
		SetSkinFont(GUI.skin, FontsManager.FONT_MED);
		
		GUILayout.Label(TextLibrary.GetString(TextLibrary.TEXT_SAVE_GAME));

		if(GUI.Button(WindowManager.rectButtonYes,	TextLibrary.GetString(TextLibrary.TEXT_YES))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			GameManager.SaveProgress();
			GameManager.allowContinue = true;

			state	= STATE_RESTART;
		}
			
		
		if(GUI.Button(WindowManager.rectButtonNo,	TextLibrary.GetString(TextLibrary.TEXT_NO))){
			EffectManager.PlaySound(SoundsLibrary.CLICK_ON_BUTTON);
			
			state	= STATE_RESTART;
		}
	}
	
	/// <summary>
	/// The score label is drawn right-aligned from a one-pixel rectangle near the top-right corner
	/// in gameplay states; at most one pop-up window is open, since each uses window id 0 and
	/// depends on a different state.
	/// </summary>
	public void OnGUI(){

		if(state == STATE_PLAYING || state == STATE_PAUSED || state == STATE_RETRY || state == STATE_TOP || state == STATE_DIE)
			GUI.Label(new Rect(Screen.width-5,5,1,1), 	CustomTools.GetScoreDigit(GameManager.currentScore), styleScore);		
		
		GUI.skin	= interfaceSkin;

		if(state == STATE_PAUSED){
				
			GUILayout.Window(0, WindowManager.rectPopupWindow, WindowBackToMenu, string.Empty);	
			
			if(guiTouchPadGroup.active){
						
				guiTouchPadGroup.SetActiveRecursively(false);
				guiTouchPadGroup.active		= false;
					
			}
			
		}
		
		if(state == STATE_RETRY){
				
			GUILayout.Window(0, WindowManager.rectPopupWindow, WindowRetry, string.Empty);
			
			if(guiTouchPadGroup.active){
						
				guiTouchPadGroup.SetActiveRecursively(false);
				guiTouchPadGroup.active		= false;
					
			}
			
		}	
		
		if(state == STATE_TOP){
				
			GUILayout.Window(0, WindowManager.rectPopupWindow, WindowSave, string.Empty);
			
			if(guiTouchPadGroup.active){
						
				guiTouchPadGroup.SetActiveRecursively(false);
				guiTouchPadGroup.active		= false;
					
			}
			
		}
	}	
}
