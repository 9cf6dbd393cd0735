// Stand-ins for Unity Ads (UnityEngine.Advertisements) and the AdMob plug-in (NewAdmob): each call prints
// what it would show; nothing is fetched.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId)
		{
			initialized = true;
			Console.WriteLine("Unity Ads: initialised for " + gameId);
		}
		public static bool IsReady() => initialized;
		public static void Show() => Console.WriteLine("Unity Ads: video ad");
	}
}

namespace NewAdmob
{
	public static class Admob
	{
		public static void BannerStart(string unitId) => Console.WriteLine("AdMob: banner " + unitId);
		public static void InterstitialStart(string unitId) => Console.WriteLine("AdMob: interstitial " + unitId);
		public static void ShowBanner() => Console.WriteLine("AdMob: show banner");
		public static void ShowInterstitial() => Console.WriteLine("AdMob: show interstitial");
	}
}
