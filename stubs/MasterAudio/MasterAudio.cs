// Stand-in for the audio plug-in: nothing is played here; each sound is reported with the volume
// that would be heard, the listener's volume included, and the playlist's pauses and resumes.
using System.Globalization;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
}

public static class MasterAudio
{
	static bool playlistPaused;

	public static void PlaySound(string sType, float volume = 1f)
	{
		Debug.Log("[sound] " + sType + " " + (volume * AudioListener.volume).ToString("0.##", CultureInfo.InvariantCulture));
	}

	public static void StopAllOfSound(string sType)
	{
	}

	public static void FadeOutAllOfSound(string sType, float fadeTime)
	{
	}

	public static void PausePlaylist()
	{
		if (!playlistPaused) Debug.Log("[music] paused");
		playlistPaused = true;
	}

	public static void ResumePlaylist()
	{
		if (playlistPaused) Debug.Log("[music] playing");
		playlistPaused = false;
	}
}
