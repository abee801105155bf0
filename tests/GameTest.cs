using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with its own prefs file and the example's scenes, and plays them
/// through the example's typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Prefs = Path.GetTempFileName();
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stdout = Console.Out;

	protected GameTest()
	{
		EngineHost.Reset();
		Console.SetOut(log);
		GlobalConfig.CURRENT_LEVEL = 0;
		GlobalConfig.CURRENT_TYPE = ELevelType.Stardard;
		GlobalConfig.CURRENT_DIFFICULTY = EDifficulty.Easy;
		GlobalConfig.CURRENT_SETUP = new CarSetup();
		typeof(StartSkip).GetField("no_first", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Scenes.Register();
	}

	/// <summary>A script that threw during play fails the test too.</summary>
	public void Dispose()
	{
		EngineHost.Reset();
		Console.SetOut(stdout);
		File.Delete(Prefs);
		Assert.DoesNotContain("Exception in", Log);
		Assert.DoesNotContain("cannot", Log);
	}

	protected string Log => log.ToString();

	/// <summary>Writes the prefs file (after a first Play unless told otherwise) and loads a scene.</summary>
	protected void Load(string scene = "menu", string prefs = "", bool played = true, bool editor = false)
	{
		File.WriteAllText(Prefs, (played ? "FIRST_START_DONE=1\n" : "") + prefs);
		Reload(scene, editor);
	}

	/// <summary>Reads the prefs file again, as a restarted game would, and loads a scene.</summary>
	void Reload(string scene, bool editor = false)
	{
		EngineHost.Setup(1280, 720, RuntimePlatform.LinuxPlayer, editor, false, Prefs);
		EngineHost.LoadScene(scene);
	}

	protected void Open(string scene = "menu", string prefs = "", bool played = true)
	{
		Load(scene, prefs, played);
		Run("frames 2");
	}

	protected void Restart()
	{
		Reload("menu");
		Run("frames 2");
	}

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines) Commands.Run(line);
	}

	protected static GameObject Obj(string name) =>
		EngineHost.Objects.Where(go => go.name == name).OrderBy(go => !go.activeInHierarchy).First();

	protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

	protected static GameObject[] Children(string name) =>
		EngineHost.Objects.Where(go => go.transform.parent == Obj(name).transform).ToArray();

	protected static bool Active(string name) => EngineHost.Objects.Any(go => go.name == name && go.activeInHierarchy);

	protected static string[] Screens(params string[] names) => names.Where(Active).ToArray();

	protected static void Swipe(int x0, int y0, int x1, int y1) =>
		Run($"touch 0 Began {x0} {y0}", $"touch 0 Moved {x1} {y1}", $"touch 0 Ended {x1} {y1}");

	protected static CarManager Car => Get<SetupChanger>("CarScreen").Current;
}
