// Stand-in for the engine's services that the game's scripts call: application, time, screen,
// input, PlayerPrefs kept in a file, debug log, device, audio listener, quality settings, textures
// and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		/// <summary>
		/// Always false in this stub; Unity gives true when running in the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always reports a local network here; Unity reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Data"); } }

		/// <summary>Loads the named scene at the end of the frame; static fields keep their values.</summary>
		public static void LoadLevel(string name)
		{
			EngineLoop.pendingLevel = name;
		}

		public static void Quit()
		{
			EngineLoop.quit = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the link; Unity opens it in a browser.
			Debug.Log("[url] " + url);
		}

		/// <summary>Writes a PNG of the screen's size; nothing is drawn here, so it is blank.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
			Debug.Log("[screenshot] " + filename);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1f;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static int sleepTimeout;

		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

		/// <summary>
		/// The fullscreen flag is ignored here; Unity applies it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode
	{
		None,
		Escape,
		F9
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	/// <summary>Fed by the host: the keys pressed in this frame, by name, and the touches on the screen.</summary>
	public static class Input
	{
		public static List<string> keysDown = new List<string>();
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Debug
	{
		/// <summary>Every line logged, for the host and tests to listen to.</summary>
		public static event Action<string> logged;

		public static void Log(object message)
		{
			if (logged != null) logged(message == null ? "Null" : message.ToString());
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("[vibrate]");
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class QualitySettings
	{
		static int level = 2;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	/// <summary>Kept in the file that the host names, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t', 3);
				if (part[0] == "i") values[part[1]] = int.Parse(part[2]);
				else if (part[0] == "f") values[part[1]] = float.Parse(part[2], System.Globalization.CultureInfo.InvariantCulture);
				else values[part[1]] = part[2];
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file == null) return;
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
				text.Append(pair.Value is int ? "i" : pair.Value is float ? "f" : "s").Append('\t').Append(pair.Key).Append('\t')
					.Append(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
			File.WriteAllText(file, text.ToString());
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Object
	{
		int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Nothing is drawn here, so the pixels read stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		/// <summary>A real PNG: 8-bit RGB rows, each with filter byte 0, deflated in one IDAT chunk.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream rows = new MemoryStream();
			using (ZLibStream z = new ZLibStream(rows, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] length = new byte[4], crc = new byte[4];
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			BigEndian(length, 0, data.Length);
			uint c = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			BigEndian(crc, 0, (int)~c);
			png.Write(length);
			png.Write(body);
			png.Write(crc);
		}

		static void BigEndian(byte[] buffer, int offset, int value)
		{
			for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
