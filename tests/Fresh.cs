using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics, so each test starts from a new engine, a new PlayerPrefs
/// file and managers that have not initialized yet.
/// </summary>
public abstract class Fresh
{
	protected Fresh()
	{
		Host.Reset();
		Host.output = null;
		Host.prefsPath = Path.Combine(Path.GetTempPath(), "firefly-test-" + System.Guid.NewGuid().ToString("N") + ".txt");
		Host.language = SystemLanguage.English;
		Host.platform = RuntimePlatform.Android;
		Host.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.screenWidth = 800;
		Host.screenHeight = 480;
		Restart();
		GameManager.NewGame();
		Config.LITE_VERSION = true;
		OpenFeintController.calls.Clear();
	}

	/// <summary>As after the program restarts: the managers read PlayerPrefs again on Initialize.</summary>
	protected static void Restart()
	{
		typeof(GameManager).GetField("isInitialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		TextLibrary.isInitialized = false;
		WindowManager.isInitialized = false;
	}
}

/// <summary>Drives the scenes as the example builds them, with the example's own commands.</summary>
public abstract class Play : Fresh
{
	protected Play()
	{
		Scenes.Register();
	}

	protected static void Do(params string[] lines)
	{
		foreach (var line in lines) Program.Do(line);
	}

	protected static string[] Drawn(string kind) =>
		System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(Host.drawn, d => d.kind == kind), d => d.text));
}

/// <summary>Scene 1 at a level, past the loading fade, the help and the "LEVEL n" screen.</summary>
public abstract class InLevel : Play
{
	protected static Simulator simulator => (Simulator)GameObject.Find("Simulator").GetComponent("Simulator");
	protected static Transform firefly => Host.objects.Find(o => o.name == "Firefly").transform;

	protected static void StartLevel(int level = 1)
	{
		GameManager.Initialize();
		GameManager.currentLevel = level;
		Host.Load(1);
		Do("wait 8", "click 400 96");
		Assert.Equal(Simulator.STATE_PLAYING, Simulator.state);
	}

	/// <summary>Brings a thing of the level onto the firefly, as if the firefly flew into it.</summary>
	protected static void Meet(Transform target)
	{
		target.position = firefly.position;
		Do("frames 1");
	}
}

/// <summary>What the player meets in a level.</summary>
public abstract class InLevelWithThings : InLevel
{
	/// <summary>An item of that type, made where the firefly is, as if it flew into it.</summary>
	protected static GameObject PickUp(int type)
	{
		var item = (GameObject)Object.Instantiate(Host.objects.Find(o => o.name == "Item"), firefly.position, Quaternion.identity);
		item.GetComponent<Item>().itemType = type;
		item.SetActiveRecursively(true);
		Do("frames 1");
		return item;
	}


	/// <summary>An active copy the level made from its markers.</summary>
	protected static Transform Active(string name) => GameObject.Find(name + "(Clone)").transform;

	/// <summary>Where a world point shows on the screen, for a tap.</summary>
	protected static string ScreenPoint(Vector3 world)
	{
		var camera = Camera.main;
		float scale = Screen.height / (2 * camera.orthographicSize);
		return (int)(Screen.width / 2 + (world.x - camera.transform.position.x) * scale) + " " + (int)(Screen.height / 2 + (world.y - camera.transform.position.y) * scale);
	}
}
