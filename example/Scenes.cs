/*
 * Builds the menu and level scenes as Host scene builders: Register puts Menu at index 0 and Level
 * at 1, and Host.Load runs one after clearing the old scene. Each builder creates objects through
 * Make, which adds them straight to Host.objects, then attaches components and fills their fields.
 * AddComponent wakes behaviours only on already-awoken objects, so Awake for scene objects waits
 * until Load wakes the scene after the builder returns, and it sees every field set here. Only
 * copies made with Instantiate wake at once.
 */
using UnityEngine;

/// <summary>
/// The two scenes, built in code as the engine would load them from its scene files: only the
/// objects, components and field values that the scripts look up or need, with blank art.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A segment's height in world units. Background's box is this tall and raised by half of it,
	/// so it spans y 0 to 10 from its object.
	/// </summary>
	public const float SEGMENT_HEIGHT = 10;

	public static void Register()
	{
		// Cleared first so that calling Register again still leaves exactly two builders, at the
		// indices Load takes.
		Host.scenes.Clear();
		Host.scenes.Add(Menu);
		Host.scenes.Add(Level);
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		var go = new GameObject(name) { tag = tag, layer = layer };
		// The parent is set before localPosition, so the given position is relative to the parent.
		// The parent setter keeps the world position, and the next line then overwrites the local
		// one.
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	static GameObject Solid(string name, Vector3 position, Vector3 size, Transform parent = null, string tag = "Untagged", int layer = 0, bool trigger = false)
	{
		var go = Make(name, position, parent, tag, layer);
		// The renderer and the box collider get the same size, so what is drawn and what is hit
		// agree.
		go.AddComponent<Renderer>().size = size;
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Removing the template from Host.objects keeps it from waking, updating or colliding. The
	/// scene only sees the copies Instantiate makes from it.
	/// </summary>
	static GameObject Prefab(GameObject go) => Host.Prefab(go);

	static GameObject Effect(string name) => Prefab(Make(name, Vector3.zero));

	static GUITexture Picture(string name, Rect inset, float alpha, Transform parent = null)
	{
		var go = Make(name, Vector3.zero, parent);
		var gui = go.AddComponent<GUITexture>();
		gui.texture = new Texture(name);
		gui.pixelInset = inset;
		gui.color = new Color(1, 1, 1, alpha);
		go.AddComponent<FadeTexture>();
		return gui;
	}

	static GUIText Text(string name, string text, float alpha)
	{
		// GUIText places itself by transform x and y from 0 to 1, so 0.5, 0.5 is the middle of the
		// screen.
		var go = Make(name, new Vector3(0.5f, 0.5f, 0));
		var gui = go.AddComponent<GUIText>();
		gui.text = text;
		gui.material.color = new Color(1, 1, 1, alpha);
		go.AddComponent<FadeGUIText>();
		return gui;
	}

	static Font[] Fonts(string set)
	{
		var fonts = new Font[4];
		for (int i = 0; i < fonts.Length; i++) fonts[i] = new Font(set + i);
		return fonts;
	}

	/// <summary>Sound effects in SoundsLibrary's order, the music, the fonts and the camera.</summary>
	static void Managers(float cameraY)
	{
		var effects = Make("EffectManager", Vector3.zero).AddComponent<EffectManager>();
		effects.auxAudioClips = new AudioClip[10];
		string[] names = { "click", "jump", "crystal", "coin", "item", "deathFirefly", "deathEnemy", "stream", "blob", "achievement" };
		for (int i = 0; i < names.Length; i++) effects.auxAudioClips[i] = new AudioClip(names[i]);
		Make("MusicManager", Vector3.zero).AddComponent<MusicManager>().auxAudioClips = new[] { new AudioClip("finishMusic"), new AudioClip("flowMusic") };
		var fonts = Make("FontsManager", Vector3.zero).AddComponent<FontsManager>();
		fonts.fontsSmall = Fonts("small");
		fonts.fontsMed = Fonts("med");
		fonts.fontsBig = Fonts("big");
		// Tagged MainCamera so Camera.main finds it, at z -10 in front of the scene. With size 5
		// on a 480-pixel-high screen, ScreenPointToRay maps 48 pixels to one world unit.
		Make("Main Camera", new Vector3(0, cameraY, -10), null, "MainCamera").AddComponent<Camera>().orthographicSize = 5;
	}

	/// <summary>Scene 0: the menu, its three raycast buttons in front of a background, and the banner.</summary>
	public static void Menu()
	{
		Managers(0);
		Solid("MenuBackground", new Vector3(0, 0, 1), new Vector3(40, 20, 1), null, "Untagged", 8);
		var menu = Make("MainMenu", Vector3.zero).AddComponent<MainMenu>();
		menu.startButton = Solid("StartButton", new Vector3(0, 1, 0), new Vector3(4, 1, 1), null, "start", 8);
		menu.continueButton = Solid("ContinueButton", new Vector3(0, -0.5f, 0), new Vector3(4, 1, 1), null, "continue", 11);
		menu.moreGamesButton = Solid("MoreGamesButton", new Vector3(0, -2, 0), new Vector3(4, 1, 1), null, "moreGames", 8);
		menu.moreGamesButton.renderer.material.color = new Color(0.56f, 0.56f, 0.56f, 1);
		// The fade takes the screen size at the moment the menu is built and starts fully
		// transparent.
		menu.guiFade = Picture("GuiFade", new Rect(0, 0, Screen.width, Screen.height), 0).GetComponent<FadeTexture>();
		menu.guiLogo = Text("Logo", "Logo", 1);
		menu.guiLoading = Text("Loading", "Loading...", 0);
		menu.interfaceSkin = new GUISkin();
		menu.style = new GUIStyle();
		menu.effectManager = GameObject.Find("EffectManager");
		menu.fullGameBanner = Picture("FullGameBanner", new Rect(), 1).gameObject.AddComponent<ButtonCustomized>();
	}

	/// <summary>
	/// Scene 1: the pad, the platform, the firefly, the GUI, the prefabs, and the Simulator with 50
	/// segments: coins up the middle, items to the right, enemies and "bad" crystals to the left.
	/// </summary>
	public static void Level()
	{
		Managers(4.3f);
		var skin = new GUISkin();

		// One death effect prefab is shared by every enemy and by the firefly's effectDeath and
		// effectEnemyDie.
		var effectDeath = Effect("EffectDeath");
		var coin = Prefab(Solid("Coin", Vector3.zero, new Vector3(0.5f, 0.5f, 1), null, "coin", 0, true));
		var coinScript = coin.AddComponent<Coin>();
		coinScript.effect = Effect("EffectCoin");
		coinScript.snapVelocity = 5;

		var bat = Prefab(Solid("Bat", Vector3.zero, new Vector3(1.2f, 0.5f, 1), null, "bat", 0, true));
		// The bat also has a sphere collider of default radius 0.5, tested as a 1 x 1 x 1 box,
		// beside its own 1.2 x 0.5 box.
		bat.AddComponent<SphereCollider>().isTrigger = true;
		Solid("Bat_Head", new Vector3(0, 0.1f, 0), new Vector3(0.4f, 0.3f, 1), bat.transform, "Untagged", 0, true);
		Solid("Fang", new Vector3(0, -0.45f, 0), new Vector3(0.6f, 0.4f, 1), bat.transform, "bat_fang", 0, true);
		Enemy(bat, effectDeath).dieGO = bat.transform.Find("Bat_Head").gameObject;
		bat.AddComponent<PlatformHSlide>().currentSpeed = 0.5f;

		var spider = Prefab(Solid("Spider", Vector3.zero, new Vector3(0.8f, 0.8f, 1), null, "spider", 0, true));
		spider.AddComponent<Rigidbody>().useGravity = false;
		spider.AddComponent<HingeJoint>();
		Solid("damage", Vector3.zero, new Vector3(0.6f, 0.6f, 1), spider.transform, "Untagged", 0, true);
		Enemy(spider, effectDeath).dieGO = spider.transform.Find("damage").gameObject;
		spider.AddComponent<PlatformVSlide>().currentSpeed = 0.5f;
		var joint = spider.AddComponent<SpiderJoint>();
		joint.jointTarget = spider.rigidbody;
		spider.AddComponent<SpiderScript>().joint = joint;

		var plant = Prefab(Solid("Plant_Assesin", Vector3.zero, new Vector3(1, 1, 1), null, "plant", 0, true));
		Enemy(plant, effectDeath).dieGO = Solid("damage", Vector3.zero, new Vector3(0.8f, 0.8f, 1), plant.transform, "Untagged", 0, true);
		var pupa = Prefab(Solid("pupa", Vector3.zero, new Vector3(0.6f, 0.6f, 1), null, "pupa", 0, false));

		var blob = Prefab(Solid("Blob", Vector3.zero, new Vector3(0.3f, 0.3f, 1), null, "blob", 0, true));
		blob.AddComponent<Rigidbody>().useGravity = false;
		var blobMove = blob.AddComponent<BlobMove>();
		blobMove.effectDestruction = Effect("EffectBlobSplash");
		blobMove.effectCrystalDestruct = Effect("EffectCrystal");

		var itemPrefab = Solid("Item", Vector3.zero, new Vector3(0.6f, 0.6f, 1), null, "item", 0, true);
		var item = itemPrefab.AddComponent<Item>();
		item.Effect = Effect("EffectItem");
		// Item stays in the scene until its component is set up, then becomes a prefab that
		// Segment copies fifty times.
		Host.Prefab(itemPrefab);

		var baseLevel = Make("BaseLevel", Vector3.zero);
		var backgroundLevel = Make("BackgroundLevel", Vector3.zero);
		Background(backgroundLevel);
		var topLevel = Make("TopLevel", new Vector3(0, 1000, 6));
		topLevel.AddComponent<Renderer>().size = new Vector3(12, 4, 1);
		Solid("FinishGame", Vector3.zero, new Vector3(12, 2, 20), topLevel.transform, "finishGame", 0, true);

		var pushAreaGroup = Make("PushAreaGroup", new Vector3(0, 1.3f, 0));
		var padSize = new Vector3(17, 1.7f, 1);
		// With padSize.x 17, the normal pad spans x -8.5 to 8.5 and the mini covers the middle
		// third, about -2.83 to 2.83. The double pad's halves are centred at ±5.67, covering the
		// outer thirds and leaving the mini's gap between them.
		Solid("PushAreaNormal", Vector3.zero, padSize, pushAreaGroup.transform, "pushArea", 8);
		Solid("PushAreaMini", Vector3.zero, new Vector3(padSize.x / 3, padSize.y, 1), pushAreaGroup.transform, "pushArea", 8);
		var pushAreaDouble = Make("PushAreaDouble", Vector3.zero, pushAreaGroup.transform, "pushArea", 8);
		Solid("PushAreaDoubleA", new Vector3(-padSize.x / 3, 0, 0), new Vector3(padSize.x / 3, padSize.y, 1), pushAreaDouble.transform, "pushArea", 8);
		Solid("PushAreaDoubleB", new Vector3(padSize.x / 3, 0, 0), new Vector3(padSize.x / 3, padSize.y, 1), pushAreaDouble.transform, "pushArea", 8);
		// The platform has no rigidbody, so Host reports only its contacts with objects that have
		// one, and always as triggers since its box is one.
		var platform = Solid("Platform", Vector3.zero, new Vector3(2, 0.4f, 1), null, "dynamicPlatform", 0, true);
		var pushAreaEffect = Make("PushAreaEffect", Vector3.zero);
		pushAreaEffect.AddComponent<ParticleEmitter>();
		var effectFlow = Make("EffectFlow", Vector3.zero);
		var effectFlowMesh = Solid("EffectFlowMesh", Vector3.zero, new Vector3(2, 3, 1), effectFlow.transform, "flowRider", 0, true);

		var padGroup = Make("GuiTouchPadGroup", Vector3.zero);
		var pads = padGroup.AddComponent<GuiTouchPosScreen>();
		pads.velocityChange = 1600;
		pads.guiTouchPad = Picture("PadTextureNormal", new Rect(), 0.4f, padGroup.transform);
		pads.guiTouchMini = Picture("PadTextureMini", new Rect(), 0.4f, padGroup.transform);
		var padDouble = Make("PadDoubleTexture", Vector3.zero, padGroup.transform);
		pads.guiTouchDoubleA = Picture("PadDoubleTextureA", new Rect(), 0.4f, padDouble.transform);
		pads.guiTouchDoubleB = Picture("PadDoubleTextureB", new Rect(), 0.4f, padDouble.transform);

		// The firefly starts at y 6, above the camera's 4.3, with a solid box and a rigidbody that
		// falls under Physics.gravity by default.
		var firefly = Solid("Firefly", new Vector3(0, 6, 0), new Vector3(0.5f, 0.5f, 0.5f), null, "fireFly");
		firefly.AddComponent<Rigidbody>();
		firefly.AddComponent<Animation>();
		var fireflyBody = Make("FireflyBody", Vector3.zero, firefly.transform);
		fireflyBody.AddComponent<Renderer>().size = new Vector3(0.5f, 0.5f, 0.5f);
		var player = firefly.AddComponent<Firefly>();
		player.effectItemTime = 10;
		player.fireflyGravity = -6;
		player.velocityBounce = 1;
		player.fireFlyTrail = Effect("FireflyTrail");
		player.fireFlyFinal = Effect("FireflyFinal");
		player.effectDeath = effectDeath;
		player.effectCristalsDestroy = Effect("EffectCrystal");
		player.effectGetItem = Effect("EffectGetItem");
		player.effectEnemyDie = effectDeath;
		player.effectJump = Make("EffectJump", Vector3.zero, firefly.transform);
		player.effectGravity = Make("EffectGravity", Vector3.zero, firefly.transform);
		player.effectRotationStranger = Make("EffectRotationStranger", Vector3.zero, firefly.transform);
		player.effectArmour = Make("EffectArmour", Vector3.zero, firefly.transform);
		player.effectFly = Make("EffectFly", Vector3.zero, firefly.transform);
		// The snap area is a 6 x 6 trigger with its own gravity-free rigidbody. It starts
		// inactive, so it neither wakes nor collides until a script activates it. Host skips its
		// pairs with its parent firefly.
		player.effectSnap = Solid("EffectSnap", Vector3.zero, new Vector3(6, 6, 1), firefly.transform, "snapEffect", 0, true);
		player.effectSnap.AddComponent<Rigidbody>().useGravity = false;
		player.effectSnap.active = false;

		var guiTextLoading = Text("GuiTextLoading", "", 1);
		var guiTextGameOver = Text("GuiTextGameOver", "", 0);
		var guiTextLevel = Text("GuiTextLevel", "", 0);
		var guiHelp = Picture("GuiHelp", new Rect(), 1);
		var guiFade = Picture("GuiFade", new Rect(), 1);
		// The exit picture sits 60 pixels in from the top right corner: on 800 x 480 its inset is
		// 740, 420, 50 x 50.
		var guiExit = Picture("GuiExit", new Rect(Screen.width - 60, Screen.height - 60, 50, 50), 1);

		var simulatorObject = Make("Simulator", Vector3.zero);
		// Segments are built before the Simulator component is added, so they are already its
		// children when it wakes.
		for (int i = 0; i < 50; i++) Segment(simulatorObject.transform, i, itemPrefab);
		var simulator = simulatorObject.AddComponent<Simulator>();
		pads.simulator = simulator;
		player.simulator = simulator;
		simulator.blobCountMOD = 0.3f;
		simulator.velocityFlow = 3;
		simulator.backgroundLevel = backgroundLevel;
		simulator.topLevel = topLevel;
		simulator.coin = coin;
		simulator.bat = bat;
		simulator.spider = spider;
		simulator.plantAssesin = plant;
		simulator.pupa = pupa;
		simulator.mainCamera = GameObject.Find("Main Camera").transform;
		simulator.platform = platform;
		simulator.fireFly = firefly;
		simulator.fireFlyBody = fireflyBody;
		simulator.pushAreaEffect = pushAreaEffect;
		simulator.effectFlow = effectFlow.transform;
		simulator.effectFlowMesh = effectFlowMesh.transform;
		simulator.baseLevel = baseLevel.transform;
		simulator.pushAreaGroup = pushAreaGroup;
		simulator.guiTouchPadGroup = padGroup;
		simulator.blobShoot = blob;
		simulator.guiHelp = guiHelp.GetComponent<FadeTexture>();
		simulator.guiFade = guiFade.GetComponent<FadeTexture>();
		simulator.guiExit = guiExit.GetComponent<FadeTexture>();
		simulator.guiTextLoading = guiTextLoading;
		simulator.guiTextGameOver = guiTextGameOver;
		simulator.guiTextLevel = guiTextLevel;
		simulator.interfaceSkin = skin;
		simulator.maxDistanFireflyToPlatform = 4;
		simulator.maxDistanCameraToPlatform = 3;
		simulator.velocityNormal = 0.5f;
		simulator.itemEffectTime = 10;
		simulator.style = new GUIStyle();
		simulator.styleScore = new GUIStyle();
	}

	/// <summary>
	/// Adds what each killable enemy shares: the death effect, a 1.4 touch-collider box on layer 11
	/// as a child, and an impact manager that uses the same effect. The caller sets dieGO on the
	/// returned Destruction.
	/// </summary>
	static Destruction Enemy(GameObject enemy, GameObject effect)
	{
		enemy.AddComponent<Animation>();
		var destruction = enemy.AddComponent<Destruction>();
		destruction.effect = effect;
		Solid("TouchCollider", Vector3.zero, new Vector3(1.4f, 1.4f, 1), enemy.transform, "touchCollider", 11);
		var impact = enemy.AddComponent<ImpactManagerForComplex>();
		impact.impactEndured = 3;
		impact.impactMaterial = new Material("impact");
		impact.effectExplosion = effect;
		return destruction;
	}

	static void Background(GameObject go)
	{
		// Only a renderer and no collider, so backgrounds have bounds but never take part in
		// contacts.
		var look = go.AddComponent<Renderer>();
		look.size = new Vector3(12, SEGMENT_HEIGHT, 1);
		look.center = new Vector3(0, SEGMENT_HEIGHT / 2, 0);
	}

	/// <summary>One segment: its background first, then coins, enemies, an item and a crystal.</summary>
	static void Segment(Transform simulator, int index, GameObject itemPrefab)
	{
		// Every segment is made at the Simulator's origin and named Segment00 to Segment49 by the
		// 00 format. The positions below are relative to it.
		var segment = Make("Segment" + index.ToString("00"), Vector3.zero, simulator);
		Background(Make("Background", Vector3.zero, segment.transform));
		var coins = Make("Coins", Vector3.zero, segment.transform);
		// Three coin markers at y 2.5, 5 and 7.5, inside the segment's 0 to 10.
		for (int i = 1; i <= 3; i++) Make("CoinMarker", new Vector3(0, 2.5f * i, 0), coins.transform);
		var enemies = Make("Enemies", Vector3.zero, segment.transform);
		Make("Bat", new Vector3(-4, 6, 0), enemies.transform);
		Make("Spider", new Vector3(-4.5f, 3, 0), enemies.transform);
		Make("Plant_Assesin", new Vector3(-4.5f, 8.5f, 0), enemies.transform);
		Make("Pupa", new Vector3(-5.5f, 1, 0), enemies.transform);
		// Instantiate puts the copy at 3.5, 5 in world space and wakes it at once. Setting the
		// parent afterwards keeps that world position.
		var item = (GameObject)Object.Instantiate(itemPrefab, new Vector3(3.5f, 5, 0), Quaternion.identity);
		item.name = "Item";
		item.transform.parent = segment.transform;
		// Item types cycle 0 to 9 by index: segment 13 gets type 3.
		item.GetComponent<Item>().itemType = index % 10;
		Solid(index % 2 == 0 ? "GemThirdKill" : "GemMultiKill", new Vector3(-2.5f, 1.5f, 0), new Vector3(0.6f, 0.6f, 1), segment.transform, "bad");
	}
}
