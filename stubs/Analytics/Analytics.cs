// Stand-in for the analytics plug-in: each screen and event hit is reported instead of sent.
using UnityEngine;

public class Analytics
{
	public static AnalyticsTracker gua = new AnalyticsTracker();

	public static void changeScreen(string screenName)
	{
		Debug.Log("[analytics] screen " + screenName);
	}
}

public class AnalyticsTracker
{
	public void sendEventHit(string category, string action, string label = null)
	{
		Debug.Log("[analytics] event " + category + " / " + action + (label == null ? "" : " / " + label));
	}
}
