// Stand-in for Prime31's Chartboost plug-in for Android: a rewarded video is cached at once; showing a cached
// one logs it and completes it at once through ChartboostAndroidManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Completion always reports a reward of 1, and showing removes the video from the cache, so a
	/// second show without re-caching raises the fail-to-load event.
	/// </summary>
	public static class ChartboostAndroid
	{
		static readonly List<string> cached = new List<string>();

		public static void init(string appId, string appSignature, bool autoCache) { Engine.Write("Chartboost: started"); }

		public static void cacheRewardedVideo(string location)
		{
			if (cached.Contains(location)) return;
			cached.Add(location);
			Engine.Write("Chartboost: rewarded video cached at " + location);
		}

		public static bool hasCachedRewardedVideo(string location) { return cached.Contains(location); }

		public static void showRewardedVideo(string location)
		{
			if (!cached.Remove(location))
			{
				Engine.Write("Chartboost: no rewarded video cached at " + location);
				ChartboostAndroidManager.FailToLoad(location, "no ad cached");
				return;
			}
			Engine.Write("Chartboost: rewarded video shown at " + location);
			ChartboostAndroidManager.Complete(1);
		}

		internal static void Reset()
		{
			cached.Clear();
			ChartboostAndroidManager.Clear();
		}
	}

	public static class ChartboostAndroidManager
	{
		public static event Action<int> didCompleteRewardedVideoEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;

		internal static void Complete(int reward) { if (didCompleteRewardedVideoEvent != null) didCompleteRewardedVideoEvent(reward); }
		internal static void FailToLoad(string location, string error) { if (didFailToLoadRewardedVideoEvent != null) didFailToLoadRewardedVideoEvent(location, error); }
		internal static void Clear()
		{
			didCompleteRewardedVideoEvent = null;
			didFailToLoadRewardedVideoEvent = null;
		}
	}
}
