// Stand-in for Prime31's Flurry analytics plug-in: the session start and each event are logged.
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey) { Engine.Write("Analytics: session started"); }
		public static void logEvent(string eventName) { Engine.Write("Analytics: " + eventName); }
	}
}
