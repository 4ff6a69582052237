// Stand-in for the SDK key store (SecureKeys.KeyProvider). No key ships with the project: keys
// come only from the file of id=value lines that the setting GAME_KEYS_FILE names.
using System;
using System.IO;

namespace SecureKeys
{
	public static class KeyProvider
	{
		/// Null without the setting, the file or a line for that id.
		public static string GetKey(string id) { return Read(Environment.GetEnvironmentVariable("GAME_KEYS_FILE"), id); }

		/// The value on the first line key=value of the file; null without the file or such a line.
		internal static string Read(string path, string key)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && line.Substring(0, eq).Trim() == key) return line.Substring(eq + 1).Trim();
			}
			return null;
		}
	}
}
