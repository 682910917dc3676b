// Stand-in for the Unity Ads service (UnityEngine.Advertisements): ready once initialised; Show logs the
// zone and reports Finished to the callback. Also holds the empty UnityEngine.UI namespace that a script imports.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId)
		{
			initialized = true;
			Engine.Write("Ads: initialised");
		}
		public static bool isReady(string zone = null) { return initialized; }
		public static void Show(string zone, ShowOptions options)
		{
			Engine.Write("Ads: showing " + zone);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.UI
{
}
