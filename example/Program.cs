using System;
using System.Globalization;

/// <summary>
/// Starts the game as a player does: the menu scene first, then the typed commands, one a line
/// (click NAME, hold NAME SECONDS, drag FROM TO, axis NAME VALUE, goto X Y Z, wait SECONDS, show NAME, quit).
/// </summary>
static class Program
{
	static void Main()
	{
		string seed = Environment.GetEnvironmentVariable("GAME_SEED");
		if (!string.IsNullOrEmpty(seed)) UnityEngine.Random.InitState(int.Parse(seed, CultureInfo.InvariantCulture));
		Host host = new Host(System.Console.Out);
		host.Start();
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			System.Console.WriteLine("> " + line);
			if (!host.Run(line)) return;
		}
		host.Run("quit");
	}
}
