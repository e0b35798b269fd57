using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does, from fresh PlayerPrefs kept apart from the player's,
// and plays it with the host's typed commands.
public abstract class Play : System.IDisposable
{
	protected readonly StringWriter screen = new StringWriter();

	[ModuleInitializer]
	internal static void KeepPrefsApart()
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "test-playerprefs-" + System.Environment.ProcessId));
	}

	protected Play()
	{
		System.Console.SetOut(screen);
		PlayerPrefs.DeleteAll();
		InAppManager.paid = false;
		Prime31.Facebook.instance.postScore(0, posted => { });
		Restart();
	}

	// The engine logs what a script throws, as Unity does; no test may end with such an error.
	public void Dispose()
	{
		Assert.DoesNotContain("Error:", screen.ToString());
	}

	protected void Restart()
	{
		Game.Start();
		Do("wait 0.1");
	}

	protected void Race(string start = "StartGame", bool tutorial = false)
	{
		if (!tutorial)
		{
			PlayerPrefs.SetInt("Tutorial", 1);
		}
		Do("MainMenuManager " + start, "wait 0.1");
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Game.Run(line);
		}
	}

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }
	protected static string Text(string name) { return Get<tk2dTextMesh>(name).text; }
	protected static bool On(string name) { return GameObject.Find(name).renderer.enabled; }
	protected static string Sprite(string name) { return Get<tk2dSprite>(name).spriteNames[Get<tk2dSprite>(name).spriteId]; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
	protected static int Score(string name) { return Get<CoinsScore>(name).CurrentScore; }
	protected static Vector3 Hidden { get { return new Vector3(3000f, 0f, 0f); } }
	protected static Vector3 InView { get { return new Vector3(0f, 0f, -1f); } }
}
