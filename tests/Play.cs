using System;
using System.IO;
using System.Linq;
using UnityEngine;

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
	public Play(string saveFolder = null, int seed = 1)
	{
		ownFolder = saveFolder == null;
		SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		PlayerLoop.Reset();
		Debug.s_ToStdout = false;
		Application.logMessageReceived += Log;
		Application.SetDataPath(SaveFolder);
		UnityEngine.Random.InitState(seed);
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

	public T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public GameObject Named(string name) { return PlayerLoop.SceneObjects().FirstOrDefault(g => g.name == name); }

	/// The exceptions the game's scripts threw so far (the loop logs them and goes on).
	public string Exceptions { get { return string.Join("\n", PlayerLoop.s_Exceptions.Select(e => e.ToString())); } }

	/// Ends the run as quitting does; a later Play on the same folder continues the save.
	public void Quit()
	{
		Host.Run("quit");
		Application.logMessageReceived -= Log;
	}

	public void Dispose()
	{
		Quit();
		PlayerLoop.Reset();
		if (ownFolder && Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
	}
}
