// The start of the game: it loads the Loader scene with PlayerPrefs kept in playerprefs.txt in the
// working directory, then reads one command a line and runs frames of 1/60 s, as the engine and a
// person's fingers on the device would. The stand-ins' reports print as they come.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public class Player
{
	const string Usage = "commands: tap NAME, key NAME, swipe left|right|up|down, type TEXT, drag X, background on|off, wait SECONDS, show";
	TextWriter output;

	public static void Main()
	{
		PlayerPrefs.UseFile("playerprefs.txt");
		Player player = new Player(Console.Out);
		string line;
		while (!EngineLoop.quit && (line = Console.ReadLine()) != null) player.Run(line);
	}

	/// <summary>Starts the game at the Loader scene.</summary>
	public Player(TextWriter output)
	{
		this.output = output;
		Debug.logged += line => { if (line.StartsWith("[")) output.WriteLine(line); };
		Scenes.Register();
		EngineLoop.LoadLevel("Loader");
	}

	public void Run(string command)
	{
		string[] words = command.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
			case "tap":
				tk2dUIItem item = Array.Find(Object.FindObjectsOfType<tk2dUIItem>(), i => i.name == argument && InView(i.gameObject, ActiveCamera()));
				if (item == null) output.WriteLine("no " + argument + " on screen");
				else item.Click();
				Frames(1);
				break;
			case "key":
				Input.keysDown.Add(argument.ToLowerInvariant());
				Frames(1);
				break;
			case "swipe":
				Swipe(argument);
				break;
			case "type":
				tk2dUITextInput field = Array.Find(Object.FindObjectsOfType<tk2dUITextInput>(), i => InView(i.gameObject, ActiveCamera()));
				if (field == null) output.WriteLine("no text field on screen");
				else field.Type(argument);
				Frames(1);
				break;
			case "drag":
				GameObject row = GameObject.Find("contentOfCatchers");
				if (row == null) output.WriteLine("no catchers on screen");
				else
				{
					// The scroll area keeps the row of nine catchers across the screen.
					Vector3 at = row.transform.localPosition;
					row.transform.localPosition = new Vector3(Mathf.Clamp(at.x + Number(argument), -3f, 0f), at.y, at.z);
				}
				Frames(1);
				break;
			case "background":
				EngineLoop.SendToAll("OnApplicationPause", argument == "on");
				Frames(1);
				break;
			case "wait":
				Frames((int)Math.Round(Number(argument) * 60f));
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				output.WriteLine(Usage);
				break;
			}
		}
		catch (FormatException)
		{
			output.WriteLine(Usage);
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineLoop.quit; i++) EngineLoop.Frame();
	}

	/// <summary>A finger put down, moved 30 pixels a frame for three frames, then lifted.</summary>
	void Swipe(string direction)
	{
		float dx = direction == "left" ? -30f : direction == "right" ? 30f : 0f;
		float dy = direction == "down" ? -30f : direction == "up" ? 30f : 0f;
		if (dx == 0f && dy == 0f) throw new FormatException();
		for (int i = 0; i <= 3; i++)
		{
			Input.touches = new Touch[] { new Touch { position = new Vector2(360f + dx * i, 640f + dy * i), deltaPosition = new Vector2(i == 0 ? 0f : dx, i == 0 ? 0f : dy) } };
			Frames(1);
		}
		Input.touches = new Touch[0];
		Frames(1);
	}

	static tk2dCamera ActiveCamera()
	{
		tk2dCamera[] cameras = Object.FindObjectsOfType<tk2dCamera>();
		return cameras.Length > 0 ? cameras[0] : null;
	}

	/// <summary>Under the active camera, or a falling block, and within the screen: 1.5 wide and 2 high.</summary>
	static bool InView(GameObject go, tk2dCamera camera)
	{
		if (camera == null || !go.activeInHierarchy) return false;
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		Vector3 at = go.transform.position - camera.transform.position;
		return (t == camera.transform || go.tag == "Block") && Mathf.Abs(at.x) < 0.75f && Mathf.Abs(at.y) < 1f;
	}

	/// <summary>Prints the scene, the active camera and, in the order of the scene, what is on screen.</summary>
	void Show()
	{
		tk2dCamera camera = ActiveCamera();
		output.WriteLine("scene " + Application.loadedLevelName + (camera == null ? "" : ", camera " + camera.name));
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
		{
			GameObject go = t.gameObject;
			if (!InView(go, camera)) continue;
			if (go.name.StartsWith("window") || go.name.EndsWith("Window")) output.WriteLine("window " + go.name);
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if (text != null) output.WriteLine("text " + go.name + ": " + Regex.Replace(text.text, "\\^C[0-9A-Fa-f]{8}", ""));
			tk2dUIToggleControl checkbox = go.GetComponent<tk2dUIToggleControl>();
			tk2dUIToggleButton toggle = go.GetComponent<tk2dUIToggleButton>();
			if (checkbox != null || toggle != null) output.WriteLine("toggle " + go.name + ": " + ((checkbox != null ? checkbox.IsOn : toggle.IsOn) ? "on" : "off"));
			else if (go.GetComponent<tk2dUIItem>() != null) output.WriteLine("button " + go.name);
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			Catcher catcher = go.GetComponent<Catcher>();
			if (go.tag == "Block" && go.renderer.enabled)
				output.WriteLine("block " + (go.GetComponent<tk2dSpriteAnimator>().clipName ?? sprite.spriteName) + " at " + (go.transform.position - camera.transform.position));
			else if (go.tag != "Block" && sprite != null && sprite.spriteName != null)
				output.WriteLine("sprite " + go.name + ": " + sprite.spriteName + (catcher == null ? "" : ", " + catcher.liveOfCatcher + " lives"));
		}
	}
}
