using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps one world, so the runs take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game as the example starts it: the host's scenes, a save folder of the test's own,
/// the player's commands, and what the screen and the log show.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly string SaveFolder;
	public readonly StringWriter Output = new StringWriter();
	public Host Host;
	readonly bool ownFolder;

	/// A new run; with the folder of an earlier run it continues that save.
	public Play(string saveFolder = null)
	{
		ownFolder = saveFolder == null;
		SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		PlayerLoop.Reset();
		Debug.s_ToStdout = false;
		Application.logMessageReceived += Log;
		Application.SetDataPath(SaveFolder);
		UnityEngine.Random.InitState(1);
		Host = new Host(Output);
		Host.Start();
	}

	void Log(string condition, string stackTrace, LogType type) { Output.WriteLine(condition); }

	/// Runs the commands and returns what they printed (the game's log lines included).
	public string Run(params string[] commands)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string c in commands) Host.Run(c);
		return Output.ToString().Substring(from);
	}

	/// Presses Start in the menu, lets the game scene settle and runs the commands.
	public GameController Begin(params string[] commands)
	{
		Run("click Start", "wait 1");
		Run(commands);
		return GameController.Instance;
	}

	/// Lets the autosave come on this frame instead of after its saveEvery seconds.
	public string Autosave()
	{
		GameSaver saver = Find<GameSaver>();
		float every = saver.saveEvery;
		saver.saveEvery = 0;
		string log = Run("wait 0.02");
		saver.saveEvery = every;
		return log;
	}

	public static string Goto(Vector3 p) { return FormattableString.Invariant($"goto {p.x} {p.y} {p.z}"); }

	public static int Count(ItemType type) { return InventoryBackpack.Instance.GetItemCount(type); }

	/// Runs with the setting naming a file of the test's own that holds the text (no file when the
	/// text is null), then puts the old setting back.
	public static void With(string setting, string text, Action run)
	{
		string old = Environment.GetEnvironmentVariable(setting), file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		if (text != null) File.WriteAllText(file, text);
		Environment.SetEnvironmentVariable(setting, file);
		try { run(); }
		finally
		{
			Environment.SetEnvironmentVariable(setting, old);
			File.Delete(file);
		}
	}

	public T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public GameObject Named(string name) { return PlayerLoop.SceneObjects().FirstOrDefault(g => g.name == name); }

	/// Ends the run as quitting does, failing if the game's scripts threw; a later Play on the same
	/// folder continues the save.
	public void Quit()
	{
		Host.Run("quit");
		Application.logMessageReceived -= Log;
		Assert.Equal("", string.Join("\n", PlayerLoop.s_Exceptions));
	}

	public void Dispose()
	{
		try { Quit(); }
		finally
		{
			PlayerLoop.Reset();
			if (ownFolder && Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
		}
	}
}
