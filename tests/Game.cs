using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started through the player as a new process would start it: every static field of the
/// game back to its first value, random numbers seeded, PlayerPrefs empty or read from a file.
/// </summary>
public class Game
{
	static List<KeyValuePair<FieldInfo, object>> firstValues = Snapshot();
	StringWriter output = new StringWriter();
	Player player;
	/// <summary>What the player printed while the Loader ran.</summary>
	public string Started;
	/// <summary>Every line the game logged, its own prints included.</summary>
	public List<string> Logged = new List<string>();

	/// <summary>With no file the player has run before, so the Loader goes on to the menu.</summary>
	public Game(string prefsFile = null, int screenWidth = 720, int screenHeight = 1280)
	{
		foreach (KeyValuePair<FieldInfo, object> field in firstValues)
		{
			ICollection empty = field.Value as ICollection;
			field.Key.SetValue(null, empty != null && empty.Count == 0 && !(empty is Array) ? Activator.CreateInstance(empty.GetType()) : field.Value);
		}
		UnityEngine.Random.seed = 1;
		Screen.SetResolution(screenWidth, screenHeight, true);
		if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
		else PlayerPrefs.SetInt("firstRun", 0);
		Debug.logged += Logged.Add;
		player = new Player(output);
		Started = Run("wait 3");
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> values = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type type in typeof(Init).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
					values.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
		return values;
	}

	public static string TempFile()
	{
		string path = Path.GetTempFileName();
		File.Delete(path);
		return path;
	}

	/// <summary>Runs the commands and returns what the player printed meanwhile.</summary>
	public string Run(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands) player.Run(command);
		return output.ToString();
	}

	/// <summary>Lets the game run a tenth of a second at a time until done, for at most the seconds given.</summary>
	public string RunUntil(Func<bool> done, float seconds)
	{
		string said = "";
		for (float t = 0f; t < seconds && !done(); t += 0.1f) said += Run("wait 0.1");
		return said;
	}

	public string Show()
	{
		return Run("show");
	}

	public static T Find<T>(string name) where T : class
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public static _GameManager Manager { get { return Object.FindObjectsOfType<_GameManager>()[0]; } }

	/// <summary>A standard round with no random blocks, the catchers up, for blocks that a test drops.</summary>
	public void StartQuietRound()
	{
		Run("tap startGameBtn", "tap startGameStandardModeBtn");
		Manager.blockSpawner.enabled = false;
		Run("wait 1.5");
	}

	/// <summary>Drops a block of the scene's prefab at x from the field's centre, above the catchers.</summary>
	public static Block Drop(int color, int points, float x, float rotationZ = 0f)
	{
		BlockSpawner spawner = Manager.blockSpawner;
		Transform block = (Transform)Object.Instantiate(points < 0 ? spawner.powerUpPrefab : spawner.blockPrefab, new Vector3(100f + x, 0.2f, 0f), Quaternion.Euler(0f, 0f, rotationZ));
		Block b = block.GetComponent<Block>();
		b.color = color;
		b.points = points;
		b.power = 1.5f;
		block.rigidbody.velocity = block.TransformDirection(new Vector3(0f, -1.5f, 0f));
		return b;
	}
}
