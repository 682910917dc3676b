// Stand-in for Prime31's AdMob plug-in for Android: creating and destroying the banner are logged.
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) { Engine.Write("AdMob: " + type + " banner created at " + placement); }
	public static void destroyBanner() { Engine.Write("AdMob: banner destroyed"); }
}
