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

	/// <summary>Puts the firefly on an object of the level, as a steer would.</summary>
	protected static void MoveFireflyTo(Transform target)
	{
		firefly.position = target.position;
		firefly.rigidbody.velocity = Vector3.zero;
		Do("frames 1");
	}
}
