// Stand-in for Amazon's Mobile Ads plug-in (com.amazon.mas.cpt.ads): the floating banner's show and close are logged.
using UnityEngine;

namespace com.amazon.mas.cpt.ads
{
	/// <summary>
	/// Each enum has a single value, and SetApplicationKey ignores its key; no ad is requested or
	/// drawn.
	/// </summary>
	public enum Dock { TOP }
	public enum HorizontalAlign { CENTER }
	public enum AdFit { FIT_AD_SIZE }

	public class ApplicationKey { public string StringValue; }

	public class Placement
	{
		public Dock Dock;
		public HorizontalAlign HorizontalAlign;
		public AdFit AdFit;
	}

	public class Ad { internal Placement placement; }

	public interface IAmazonMobileAds
	{
		void SetApplicationKey(ApplicationKey key);
		Ad CreateFloatingBannerAd(Placement placement);
		void LoadAndShowFloatingBannerAd(Ad ad);
		void CloseFloatingBannerAd(Ad ad);
	}

	public class AmazonMobileAdsImpl : IAmazonMobileAds
	{
		public static readonly IAmazonMobileAds Instance = new AmazonMobileAdsImpl();

		public void SetApplicationKey(ApplicationKey key) { Engine.Write("Amazon Ads: started"); }
		public Ad CreateFloatingBannerAd(Placement placement) { return new Ad { placement = placement }; }
		public void LoadAndShowFloatingBannerAd(Ad ad) { Engine.Write("Amazon Ads: banner shown at " + ad.placement.Dock + " " + ad.placement.HorizontalAlign); }
		public void CloseFloatingBannerAd(Ad ad) { Engine.Write("Amazon Ads: banner closed"); }
	}
}
