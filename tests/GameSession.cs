using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity scripts do: one game runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class FirstState
{
	// Keeps the statics as the program starts, before any test changes them.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Keep() { StaticState.Restore(); }
}

/// <summary>A run of the player on its own data folder, driven by the README's commands.</summary>
public sealed class GameSession : IDisposable
{
	public readonly string dir;
	public Player player;

	public GameSession(int seed = 1, bool offline = false, string dir = null)
	{
		this.dir = dir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(this.dir);
		player = new Player(this.dir, seed, offline);
	}

	/// <summary>Writes prefs as an earlier run of the game would have left them.</summary>
	public static GameSession WithPrefs(Action write, int seed = 1)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		write();
		return new GameSession(seed, false, dir);
	}

	/// <summary>A device that has launched before and finished the tutorial, at its main menu.</summary>
	public static GameSession Returning(Action more = null, bool offline = false, int seed = 1)
	{
		GameSession g = WithPrefs(() =>
		{
			PlayerPrefsX.SetBool("isTutorial", true);
			PlayerPrefsX.SetBool("isFirstTime", false);
			if (more != null) more();
		}, seed);
		if (offline) g.Do("net off");
		return g.ToMenu();
	}

	/// <summary>Runs the commands and returns what they printed, the last command's last.</summary>
	public string Do(params string[] commands)
	{
		List<string> output = new List<string>();
		foreach (string c in commands)
		{
			string o = player.Run(c);
			Assert.False(o.StartsWith("error"), c + ": " + o);
			output.Add(o);
		}
		return string.Join("\n", output);
	}

	public string Look() { return player.Look(); }

	/// <summary>A run that hops onto the first road and waits there for its car, up to the death menu.</summary>
	public void DieOnTheRoad(int steps = 2)
	{
		if (!Look().Contains("state: GamePlay")) Do("click playButton");
		Do("wait 1");
		for (int i = 0; i < steps; i++) Do("tap", "wait 0.3");
		for (int i = 0; i < 60 && !Look().Contains("state: DeathMenu"); i++) Do("wait 0.5");
		Do("wait 1.3");
		Assert.Contains("state: DeathMenu", Look());
	}

	/// <summary>Through both splash scenes to the main menu, with the track built behind it.</summary>
	public GameSession ToMenu()
	{
		player.Wait(7f);
		Assert.Contains("state: MainMenu", Look());
		return this;
	}

	/// <summary>Launches the game again on the same data, as after closing it.</summary>
	public GameSession Relaunch(int seed = 1)
	{
		if (!player.quit) player.Run("quit");
		player = new Player(dir, seed, false);
		return this;
	}

	public static T Find<T>(string name) where T : Component
	{
		foreach (GameObject go in Engine.AllSceneObjects())
			if (go.name == name && go.GetComponent<T>() != null) return go.GetComponent<T>();
		return null;
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.AllSceneObjects())
			if (go.name == name) return go;
		return null;
	}

	public void Dispose()
	{
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
