// Stand-in for the Unity engine's services: Time (a simulated clock), Debug (standard output and
// Application.logMessageReceived), Application, PlayerPrefs (a file under persistentDataPath),
// Resources (files beside the build), Input (virtual axes), LayerMask and scene management.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time, s_UnscaledTime, s_FixedTime, s_DeltaTime, s_UnscaledDeltaTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1;
		static float s_FixedDeltaTime = 0.02f;

		public static float time { get { return PlayerLoop.s_InFixedUpdate ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return PlayerLoop.s_InFixedUpdate ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		/// <summary>
		/// Gives the same simulated value as unscaledTime in this stub, whereas Unity reports real
		/// wall-clock seconds since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
		public static float fixedTime { get { return s_FixedTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max(0, value); }
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = s_FixedTime = s_DeltaTime = s_UnscaledDeltaTime = 0;
			s_FrameCount = 0;
			s_TimeScale = 1;
			s_FixedDeltaTime = 0.02f;
		}
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		/// False silences standard output (tests); logMessageReceived is raised either way.
		internal static bool s_ToStdout = true;

		/// <summary>
		/// Always false in this stub, whereas Unity reports true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write(message, "", LogType.Log); }
		public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
		public static void LogError(object message) { Write(message, "", LogType.Error); }
		/// <summary>
		/// Both draw nothing in this stub, whereas Unity draws the line or ray in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

		internal static void Write(object message, string stackTrace, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (s_ToStdout) Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Raise(text, stackTrace, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		static string s_DataPath;

		internal static void Raise(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler == null) return;
			try { handler(condition, stackTrace, type); }
			catch (Exception e) { Console.Out.WriteLine("Exception in a log handler: " + e.Message); }
		}

		/// <summary>
		/// Always true in this stub, whereas Unity reports false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		/// From the setting GAME_DATA_DIR, else a folder in the user's local data; tests set their own.
		public static string persistentDataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					s_DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(s_DataPath))
						s_DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "survival-craft-game");
					Directory.CreateDirectory(s_DataPath);
				}
				return s_DataPath;
			}
		}

		internal static void SetDataPath(string path)
		{
			Directory.CreateDirectory(path);
			s_DataPath = path;
			PlayerPrefs.Reload();
		}

		/// Nothing is fetched: the address is printed.
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

		public static void LoadLevel(int index) { UnityEngine.SceneManagement.SceneManager.LoadScene(index); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static bool s_Dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null) s_Values = Read(FilePath);
				return s_Values;
			}
		}

		static Dictionary<string, object> Read(string path)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(path)) return values;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else values[key] = value;
			}
			return values;
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		/// Writes the values when something changed (the loop calls it at the end of every frame).
		internal static void Save()
		{
			if (!s_Dirty || s_Values == null) return;
			s_Dirty = false;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
		}

		/// Drops the values in memory; the next read takes them from the (possibly new) folder.
		internal static void Reload()
		{
			s_Values = null;
			s_Dirty = false;
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			s_Dirty = true;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		/// The value kept under the key, when it is of that type.
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) s_Dirty = true;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			s_Dirty = true;
		}
	}

	public class TextAsset : Object
	{
		internal string m_Text;

		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		/// A text file (.txt) from the Resources folder beside the build, or null.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), m_Text = File.ReadAllText(file, Encoding.UTF8) };
		}

		/// A placeholder of that type (fonts and the like are built into the engine).
		public static Object GetBuiltinResource(Type type, string path)
		{
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileNameWithoutExtension(path);
			return o;
		}
	}

	public static class Input
	{
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		/// The keyboard's axes; the on-screen joystick is CrossPlatformInputManager's.
		public static float GetAxis(string axisName)
		{
			// An axis that was never set gives 0 in this stub, unlike Unity, which throws an
			// ArgumentException for an axis not set up in the input settings.
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		internal static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }
	}

	public struct LayerMask
	{
		[SerializeField] int m_Mask;

		/// <summary>
		/// Layer names come from this fixed table in this stub, whereas Unity reads them from the
		/// project's tag and layer settings.
		/// </summary>
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "Player" };

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		internal static LayerMask FromInt(int mask) { return new LayerMask { m_Mask = mask }; }

		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(s_Names, layerName);
			return string.IsNullOrEmpty(layerName) ? -1 : i;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal PlayerLoop.SceneInfo m_Info;

		public int buildIndex { get { return m_Info == null ? -1 : m_Info.buildIndex; } }
	}

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings { get { return PlayerLoop.s_Scenes.Count; } }

		public static Scene GetActiveScene() { return new Scene { m_Info = PlayerLoop.s_Active }; }

		/// The load happens at the end of the frame, as in Unity.
		public static void LoadScene(int sceneBuildIndex)
		{
			PlayerLoop.RequestLoad(PlayerLoop.s_Scenes.FirstOrDefault(s => s.buildIndex == sceneBuildIndex));
		}

		public static void LoadScene(string sceneName)
		{
			PlayerLoop.RequestLoad(PlayerLoop.s_Scenes.FirstOrDefault(s => s.name == sceneName));
		}

		/// The host's build settings: the scene gets the next build index.
		internal static int AddScene(string name, Action build)
		{
			int index = PlayerLoop.s_Scenes.Count;
			PlayerLoop.s_Scenes.Add(new PlayerLoop.SceneInfo { name = name, buildIndex = index, build = build });
			return index;
		}
	}
}
