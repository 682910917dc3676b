/*
 * Holds store product identifiers for the ad-removal and gem purchases, plus restoring and
 * purchasing flags that nothing here sets or reads.
 */
using UnityEngine;

public class InApp : GameMaster {
	#region product ids
	public const string turnOffAdsID = "com.DravaTro.MoreGoldNow.GoldenCrown";

	public const string gemsSmallID = "com.DravaTro.MoreGoldNow.GemsSmall";
	public const string gemsMedID = "com.DravaTro.MoreGoldNow.GemsMed";
	public const string gemsLargeID = "com.DravaTro.MoreGoldNow.GemsLarge";
	public const string gemsHugeID = "com.DravaTro.MoreGoldNow.GemsHuge";

	public const string gemsDoubleID = "com.DravaTro.MoreGoldNow.DoubleGems";
	#endregion
	
	public bool restoring = false;
	public bool purchasing = false;
}
