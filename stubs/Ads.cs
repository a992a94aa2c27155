// Stand-ins for the ad SDKs (Heyzap, Vungle, AppLovin, Chartboost, AdMob), not the SDKs: each keeps whether an ad
// is loaded, prints one line for each ad it shows, and loads and reports on a later frame, never inside the call.
using System;
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	/// <summary>
	/// The start method does nothing in this stub, while the Heyzap SDK's start initializes the SDK
	/// with the publisher id and options.
	/// </summary>
	public static void start(string publisherId, int options) { }
}

public class HZAd<T>
{
	public delegate void AdDisplayListener(string adState, string adTag);
	static AdDisplayListener listener;
	static bool loaded;

	public static void setDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
	public static bool isAvailable() => loaded;
	static void Report(string state) => Engine.Later(() => listener?.Invoke(state, ""));
	public static void fetch() => Engine.Later(() => { loaded = true; listener?.Invoke("available", ""); });

	public static void show()
	{
		if (!loaded) { Report("failed"); return; }
		loaded = false;
		Console.WriteLine("Heyzap shows " + typeof(T).Name);
		Report("show");
		if (typeof(T) == typeof(HZIncentivizedAd)) Report("incentivized_result_complete");
	}
}

public class HZInterstitialAd : HZAd<HZInterstitialAd> { }
public class HZIncentivizedAd : HZAd<HZIncentivizedAd> { }

public static class Vungle
{
	public static event Action onCachedAdAvailableEvent;
	public static event Action<double, double> onAdViewedEvent;
	static bool loaded;

	public static void init(string appId, string iosAppId) => Engine.Later(() => { loaded = true; onCachedAdAvailableEvent?.Invoke(); });
	public static bool isAdvertAvailable() => loaded;

	public static void playAd(bool incentivized, string user)
	{
		loaded = false;
		Console.WriteLine("Vungle shows a video");
		Engine.Later(() => onAdViewedEvent?.Invoke(30, 30));
	}
}

public static class AppLovin
{
	static string listener;
	static bool rewarded, interstitial;

	/// <summary>
	/// InitializeSdk is empty in this stub, while the AppLovin SDK's InitializeSdk starts the SDK.
	/// </summary>
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;
	public static void LoadRewardedInterstitial() => Engine.Later(() => rewarded = true);
	public static bool IsIncentInterstitialReady() => rewarded;
	public static void PreloadInterstitial() => Engine.Later(() => interstitial = true);
	public static bool HasPreloadedInterstitial() => interstitial;

	static void Report(params string[] events) => Engine.Later(() => { foreach (string e in events) GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", e); });

	public static void ShowRewardedInterstitial()
	{
		rewarded = false;
		Console.WriteLine("AppLovin shows a rewarded video");
		Report("REWARDAPPROVEDINFO", "HIDDENREWARDED");
	}

	public static void ShowInterstitial()
	{
		interstitial = false;
		Console.WriteLine("AppLovin shows an interstitial");
		Report("HIDDENINTER");
	}
}

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() => instance;
	public void LoadInterstitialAd() => Console.WriteLine("AdMob shows an interstitial");
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() => "Default";
	}

	public class CBImpressionError { }

	public static class Chartboost
	{
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didCacheInterstitial, didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		static bool interstitial, rewarded;

		public static void cacheMoreApps(CBLocation location) { }
		public static void showMoreApps(CBLocation location) => Console.WriteLine("Chartboost shows more apps");
		public static bool hasInterstitial(CBLocation location) => interstitial;
		public static bool hasRewardedVideo(CBLocation location) => rewarded;
		public static void cacheInterstitial(CBLocation location) => Engine.Later(() => { interstitial = true; didCacheInterstitial?.Invoke(location); });
		public static void cacheRewardedVideo(CBLocation location) => Engine.Later(() => { rewarded = true; didCacheRewardedVideo?.Invoke(location); });

		public static void showInterstitial(CBLocation location)
		{
			interstitial = false;
			Console.WriteLine("Chartboost shows an interstitial");
		}

		public static void showRewardedVideo(CBLocation location)
		{
			rewarded = false;
			Console.WriteLine("Chartboost shows a rewarded video");
			Engine.Later(() => didCompleteRewardedVideo?.Invoke(location, 1));
		}
	}
}
