// Stand-in for the immersive-mode plug-in: the device's bars are not hidden here; each change of
// the mode is reported.
using UnityEngine;

public static class ImmersiveMode
{
	static bool on;

	public static bool AddCurrentActivity()
	{
		if (!on) Debug.Log("[immersive] on");
		on = true;
		return on;
	}

	public static void Clear()
	{
		if (on) Debug.Log("[immersive] off");
		on = false;
	}
}
