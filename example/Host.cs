using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Unity's part: the build settings (the two scenes), the player loop and the player's taps, drags,
/// joystick and moves, read as typed commands.
/// </summary>
public class Host
{
	/// One frame of simulated time; a fixed step each frame at timeScale 1.
	const float Frame = 0.02f;

	readonly TextWriter output;

	public Host(TextWriter output)
	{
		this.output = output;
		SceneManager.AddScene("menu", MenuScene.Build);
		SceneManager.AddScene("game", GameScene.Build);
	}

	/// Opens the first scene, as the player does by starting the game.
	public void Start()
	{
		PlayerLoop.LoadNow(0);
		PlayerLoop.Frame(Frame);
	}

	void Wait(float seconds)
	{
		for (float t = 0; t < seconds - Frame / 2; t += Frame) PlayerLoop.Frame(Frame);
	}

	/// Runs one command line; false once the player quits.
	public bool Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "quit": PlayerPrefs.Save(); return false;
				case "wait": Wait(Number(w[1])); return true;
				case "show": Show(Rest(w, 1)); return true;
				case "click": Click(Rest(w, 1)); break;
				case "hold": Hold(w[1], Number(w[2])); break;
				case "drag": Drag(w[1], w[2]); break;
				case "axis": CrossPlatformInputManager.SetAxis(w[1], Number(w[2])); break;
				case "goto": Goto(Number(w[1]), Number(w[2]), Number(w[3])); break;
				default: output.WriteLine("unknown command: " + w[0]); return true;
			}
		}
		catch (IndexOutOfRangeException) { output.WriteLine("missing argument: " + line.Trim()); return true; }
		catch (FormatException) { output.WriteLine("not a number: " + line.Trim()); return true; }
		PlayerLoop.Frame(Frame);
		return true;
	}

	static string Rest(string[] w, int from) { return string.Join(" ", w.Skip(from)); }

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// The objects of the loaded scenes with that name, the active ones first. "PANEL/ITEM" names
	/// what shows ITEM (its name, picture or text) under the object PANEL, as a tile in a panel.
	static List<GameObject> Named(string name)
	{
		int slash = name.LastIndexOf('/');
		IEnumerable<GameObject> found = slash < 0 ? PlayerLoop.SceneObjects().Where(g => g.name == name)
			: Named(name.Substring(0, slash)).SelectMany(p => p.SelfAndDescendants().Skip(1))
				.Where(g => Shows(g, name.Substring(slash + 1)));
		return found.OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
	}

	static bool Shows(GameObject go, string what)
	{
		Image image = go.GetComponent<Image>();
		Text text = go.GetComponent<Text>();
		return go.name == what || image != null && image.sprite != null && image.sprite.name == what || text != null && text.text == what;
	}

	GameObject Active(string name)
	{
		List<GameObject> found = Named(name);
		if (found.Count == 0) output.WriteLine("no object named " + name);
		else if (!found[0].activeInHierarchy) output.WriteLine(name + " is hidden");
		else return found[0];
		return null;
	}

	public void Click(string name)
	{
		GameObject go = Named(name).FirstOrDefault(g => g.activeInHierarchy && Clickable(g)) ?? Active(name);
		if (go == null) return;
		Button button = go.GetComponent<Button>();
		if (button != null && !button.interactable) output.WriteLine(name + " is not interactable");
		else if (!Clickable(go)) output.WriteLine(name + " has nothing to click");
		else PointerInput.Click(go);
	}

	/// Keeps a finger on the object for that long: pointer down, the frames, pointer up.
	void Hold(string name, float seconds)
	{
		GameObject go = Active(name);
		if (go == null) return;
		PointerEventData data = new PointerEventData(go.transform.position);
		GameObject press = ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
		if (press == null) { output.WriteLine(name + " has nothing to press"); return; }
		Wait(seconds);
		ExecuteEvents.Execute<IPointerUpHandler>(press, data, (h, d) => h.OnPointerUp(d));
	}

	static bool Clickable(GameObject go)
	{
		return ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) != null || ExecuteEvents.GetEventHandler<IPointerDownHandler>(go) != null
			|| ExecuteEvents.GetEventHandler<IPointerUpHandler>(go) != null;
	}

	void Drag(string from, string to)
	{
		GameObject a = Active(from), b = Active(to);
		if (a != null && b != null) PointerInput.Drag(a, b);
	}

	void Goto(float x, float y, float z)
	{
		GameObject player = GameObject.Find("FPSController");
		if (player == null) { output.WriteLine("no player in this scene"); return; }
		player.transform.position = new Vector3(x, y, z);
	}

	/// Prints what the screen shows under that object: its active texts, fills, images and colours.
	void Show(string name)
	{
		GameObject go = Active(name);
		if (go == null) return;
		List<string> lines = new List<string>();
		Describe(go.transform, "", lines);
		output.WriteLine(name + (lines.Count == 0 ? ": nothing shown" : ":"));
		foreach (string l in lines) output.WriteLine("  " + l);
	}

	static void Describe(Transform t, string path, List<string> lines)
	{
		if (!t.gameObject.activeSelf || t.localScale.sqrMagnitude == 0) return;
		string at = path.Length == 0 ? "" : path + ": ";
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) lines.Add(at + "\"" + text.text.Replace("\n", "\\n") + "\"");
		Image image = t.GetComponent<Image>();
		if (image != null && image.enabled)
		{
			if (image.fillAmount < 1) lines.Add(at + "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			if (image.sprite != null) lines.Add(at + "image " + image.sprite.name);
			if (!Color.Same(image.color, Color.white)) lines.Add(at + "color " + image.color);
		}
		Selectable s = t.GetComponent<Selectable>();
		if (s != null && !s.interactable) lines.Add(at + "(not interactable)");
		if (s != null && !Color.Same(s.colors.normalColor, Color.white)) lines.Add(at + "tint " + s.colors.normalColor);
		for (int i = 0; i < t.childCount; i++)
			Describe(t.GetChild(i), path.Length == 0 ? t.GetChild(i).name : path + "/" + t.GetChild(i).name, lines);
	}
}
