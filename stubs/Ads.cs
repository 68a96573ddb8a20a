// Stand-ins for the ad SDKs that AdsManager calls (Google Mobile Ads, Unity Ads, Heyzap, Chartboost),
// which no registry serves. No ad network can be reached here: each call prints what it would load
// or show.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize
	{
		Banner
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdMob: load banner " + adUnitId);
		}

		public void Show()
		{
			Console.WriteLine("AdMob: show banner");
		}

		public void Hide()
		{
			Console.WriteLine("AdMob: hide banner");
		}
	}

	/// <summary>
	/// Shows once for each load.
	/// </summary>
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdMob: load interstitial " + adUnitId);
			loaded = true;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine("AdMob: show interstitial");
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>
		/// How the next video ends; null: no video is ready.
		/// </summary>
		public static ShowResult? nextResult;

		public static bool IsReady(string placementId)
		{
			return nextResult != null;
		}

		public static void Show(string placementId)
		{
			Console.WriteLine("Unity Ads: show " + placementId);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Show(placementId);
			options.resultCallback(nextResult ?? ShowResult.Failed);
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options)
		{
			Console.WriteLine("Heyzap: start " + publisherId);
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show()
		{
			Console.WriteLine("Heyzap: show interstitial");
		}
	}
}

namespace ChartboostSDK
{
	public enum CBLocation
	{
		Default
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost: cache interstitial " + location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost: show interstitial " + location);
		}
	}
}
