// Stand-in for the ad plug-in (an ad service): an interstitial cached after init shows when asked,
// and the device's back key closes it. What a person would see is reported.
using System;
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		static bool started, cached, visible;

		public static void init(string appId, string appSignature)
		{
			started = true;
		}

		public static void cacheInterstitial(string location)
		{
			cached = started;
		}

		public static void showInterstitial(string location)
		{
			if (!cached || visible) return;
			cached = false;
			visible = true;
			Debug.Log("[ad] interstitial shown");
			CBManager.Raise(CBManager.didShowInterstitialEvent, location);
		}

		public static bool isImpressionVisible()
		{
			return visible;
		}

		/// <summary>Closes a shown ad and answers true; with none shown it answers false.</summary>
		public static bool onBackPressed()
		{
			if (!visible) return false;
			visible = false;
			Debug.Log("[ad] interstitial closed");
			CBManager.Raise(CBManager.didCloseInterstitialEvent, "Default");
			return true;
		}

		public static void pause(bool paused)
		{
		}

		public static void destroy()
		{
			started = cached = visible = false;
		}
	}

	public static class CBManager
	{
		public static Action<string> didCloseInterstitialEvent;
		public static Action<string> didShowInterstitialEvent;
		public static Action<string> didClickInterstitialEvent;

		internal static void Raise(Action<string> handlers, string location)
		{
			if (handlers != null) handlers(location);
		}
	}
}
