/*
 * Static front for several ad networks, chosen by platform. On iOS, Heyzap serves both
 * interstitials and rewarded videos. On Android, Vungle, AppLovin and Chartboost are tried in a
 * fixed order, with an AdMob call as the last interstitial fallback. Init starts the SDKs and
 * pre-caches both ad kinds, and RegisterCallbacks and UnRegisterCallbacks attach and detach the
 * Android listeners. A completed rewarded view on any network ends in the single
 * RewardedVideoSeenComplete handler, which callers set with RegisterRewardVideoCompletion; on
 * other platforms nothing is shown and the rewarded-video queries return true.
 */
using UnityEngine;

public static class AdManager
{
	/// <summary>
	/// Holds the handler set by RegisterRewardVideoCompletion. The Heyzap listener, OnViewedVungle
	/// and GiveAward each invoke it after a null check.
	/// </summary>
	public static event AdManagerDelegate RewardedVideoSeenComplete;
	
	private static string heyzapPublisherId = "YOUR_HEYZAP_PUBLISHER_ID";
	private static string vungleAndroidId = "YOUR_VUNGLE_APP_ID";
	
	private static HZInterstitialAd.AdDisplayListener interstialListener =
	delegate(string adState, string adTag) 
	{
		if (adState.Equals("show"))
		{
		}
		
		if (adState.Equals("hide"))
		{
		}
		
		if (adState.Equals("click"))
		{
		}
		
		if (adState.Equals("failed"))
		{
			Debug.Log( "ad failed state= " + adState );
		}
		
		if (adState.Equals("available"))
		{
			Debug.Log( "ad fetched= " + adState );
			
			// On iOS, the first interstitial to become available is shown at once when
			// Controller.canPlayStartingAd is set. Clearing the flag stops later fetches from
			// showing again.
			if( Application.platform == RuntimePlatform.IPhonePlayer && Controller.canPlayStartingAd ) 
			{
				ShowInterstial();
				Controller.canPlayStartingAd = false;
			}
		}
		
		if (adState.Equals("fetched_failed"))
		{
			Debug.Log( "ad fetch failed state= " + adState );
		}
		
		if (adState.Equals("audio_starting"))
		{
		}
		
		if (adState.Equals("audio_finished"))
		{
		}
	};
	
	
	private static HZIncentivizedAd.AdDisplayListener listener =
	delegate(string adState, string adTag) 
	{
		if (adState.Equals("show"))
		{
		}
		
		if (adState.Equals("hide"))
		{
		}
		
		if (adState.Equals("click"))
		{
		}
		
		if (adState.Equals("failed"))
		{
			Debug.Log( "heyzap failed to load" );
		}
		
		if (adState.Equals("available"))
		{
		}
		
		if (adState.Equals("fetched_failed"))
		{
			Debug.Log( "heyzap fetching failed" );
		}
		
		if (adState.Equals("incentivized_result_complete"))
		{
			if( RewardedVideoSeenComplete != null )
				RewardedVideoSeenComplete();
		}			
		
		if (adState.Equals("incentivized_result_incomplete"))
		{
		}	
	};
	
	
	
	/// <summary>
	/// The SDKs are started here before the first cache requests. The Android listeners are
	/// attached separately, in RegisterCallbacks.
	/// </summary>
	public static void Init()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			HeyzapAds.start( heyzapPublisherId, HeyzapAds.FLAG_NO_OPTIONS );
			HZIncentivizedAd.setDisplayListener( listener );
			HZInterstitialAd.setDisplayListener( interstialListener );
		} 
		else if( Application.platform == RuntimePlatform.Android )
		{
			Vungle.init( vungleAndroidId, string.Empty );
			AppLovin.InitializeSdk();
			ChartboostSDK.Chartboost.cacheMoreApps( ChartboostSDK.CBLocation.Default );
		}
		
		CacheInterstial();
		CacheRewardedVideo();
	}
	
	
	public static void RegisterCallbacks( string name )
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			Vungle.onCachedAdAvailableEvent += OnCachedVungle;
			Vungle.onAdViewedEvent += OnViewedVungle;
			// AppLovin receives the receiver object's name instead of a delegate, so
			// UnRegisterCallbacks has nothing to remove for it.
			AppLovin.SetUnityAdListener( name );
			ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
			ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		} 
	}
	
	
	public static void UnRegisterCallbacks()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			Vungle.onCachedAdAvailableEvent -= OnCachedVungle;
			Vungle.onAdViewedEvent -= OnViewedVungle;
			ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
			ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		} 
	}
	
	
	public static void RegisterRewardVideoCompletion( AdManagerDelegate del )
	{
		// Assigning inside the class replaces the whole invocation list, so a new registration
		// drops any earlier handler rather than adding to it.
		UnRegisterRewardVideoCompletion();
		
		RewardedVideoSeenComplete = del;
	}
	
	public static void UnRegisterRewardVideoCompletion()
	{
		if( RewardedVideoSeenComplete != null )
		{
			RewardedVideoSeenComplete = null;
		}
	}
	
	
	public static void ShowMoreApps()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer || 
		   Application.platform == RuntimePlatform.Android )
		{
			Debug.Log( "Chartboost Show More Apps" );
			ChartboostSDK.Chartboost.showMoreApps( ChartboostSDK.CBLocation.Default );
		}
	}
	
	
	/// <summary>
	/// On iOS, a false result also starts a Heyzap fetch. On Android it checks Vungle, then
	/// AppLovin, then Chartboost, and returns true if any of them has an ad.
	/// </summary>
	public static bool IsRewardedVideoAvailable()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			bool val = HZIncentivizedAd.isAvailable();
			if( !val )
			{
				CacheRewardedVideo();
			}
			
			return val;
		}
		else if( Application.platform == RuntimePlatform.Android )
		{
			bool val = Vungle.isAdvertAvailable();
			if( !val )
			{
				val = AppLovin.IsIncentInterstitialReady();
				if( !val )
				{
					val = ChartboostSDK.Chartboost.hasRewardedVideo( ChartboostSDK.CBLocation.Default );
				}
			}
			
			return val;
		}
		return true;
	}
	
	
	/// <summary>
	/// Uses the same Android order as IsRewardedVideoAvailable and shows only the first network
	/// that is ready. The result says whether something was shown, except on other platforms, where
	/// it is true and nothing is shown.
	/// </summary>
	public static bool ShowRewardedVideo()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( IsRewardedVideoAvailable() )
			{
				HZIncentivizedAd.show();
				// Asks for the next video; CacheRewardedVideo fetches only when none is already
				// available.
				CacheRewardedVideo();
				return true;
			}
			
			return false;
		} 
		else if( Application.platform == RuntimePlatform.Android )
		{
			bool val = Vungle.isAdvertAvailable();
			if( val )
			{
				Vungle.playAd( true, string.Empty );
			}
			else
			{
				val = AppLovin.IsIncentInterstitialReady();
				if( val )
				{
					AppLovin.ShowRewardedInterstitial();
				}
				else
				{
					val = ChartboostSDK.Chartboost.hasRewardedVideo( ChartboostSDK.CBLocation.Default );
					if( val )
					{
						ChartboostSDK.Chartboost.showRewardedVideo( ChartboostSDK.CBLocation.Default );
					}
				}
			}
			return val;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// On Android, only AppLovin and Chartboost are requested here; Vungle is not.
	/// </summary>
	public static void CacheRewardedVideo()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( !HZIncentivizedAd.isAvailable()  )
			{
				HZIncentivizedAd.fetch();
			}
		}
		else if( Application.platform == RuntimePlatform.Android )
		{
			if( !AppLovin.IsIncentInterstitialReady() )
			{
				AppLovin.LoadRewardedInterstitial();
			}
			if( !ChartboostSDK.Chartboost.hasRewardedVideo( ChartboostSDK.CBLocation.Default ) )
			{
				ChartboostSDK.Chartboost.cacheRewardedVideo( ChartboostSDK.CBLocation.Default );
			}
		}	
	}
	
	
	
	private static void CacheInterstial()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			// No iOS interstitial is fetched for the pro version.
			if( !Controller.isProVersion )
			{
				HZInterstitialAd.fetch();
			}
		} 
		else if( Application.platform == RuntimePlatform.Android )
		{
			AppLovin.PreloadInterstitial();
			if( !ChartboostSDK.Chartboost.hasInterstitial( ChartboostSDK.CBLocation.Default ) )
			{
				ChartboostSDK.Chartboost.cacheInterstitial( ChartboostSDK.CBLocation.Default );
			}
		}
	}
	
	
	public static void ShowInterstial()
	{
		Debug.Log("Ad Show Interstial");
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if( !Controller.isProVersion )
			{
				HZInterstitialAd.show();
				
				// We'll now want to load the next ad.
				CacheInterstial();
			}
		} 
		else if( Application.platform == RuntimePlatform.Android )
		{
			if( !Controller.isProVersion )
			{
				// Fallback order is a preloaded AppLovin ad, then a cached Chartboost one. Only if
				// neither is ready does it call AdmobAd's LoadInterstitialAd.
				if( AppLovin.HasPreloadedInterstitial() )
				{
					AppLovin.ShowInterstitial();
				}
				else if( ChartboostSDK.Chartboost.hasInterstitial( ChartboostSDK.CBLocation.Default ) )
				{
					ChartboostSDK.Chartboost.showInterstitial( ChartboostSDK.CBLocation.Default );
				}
				else
				{
					AdmobAd.Instance().LoadInterstitialAd();
				}
			}
		}
	}
	
	
	public static void GiveAward()
	{
		if( RewardedVideoSeenComplete != null )
			RewardedVideoSeenComplete();
	}
	
	
	static void OnCachedVungle()
	{
		Debug.Log( "Vungle Cached" );
	}
	
	
	static void OnViewedVungle( double timeWatched, double totalDuration )
	{
		Debug.Log( "On Viewed Vungle timeWatched= " + timeWatched + " duration= " + totalDuration );
		// The reward needs an exact match, so 29.5 seconds watched of 30 gives nothing. A new
		// video is requested either way.
		if( timeWatched == totalDuration )
		{
			if( RewardedVideoSeenComplete != null )
				RewardedVideoSeenComplete();
		}
		
		CacheRewardedVideo();
	}
	
	
	static void didFailToLoadInterstitial( ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error )
	{
		// A failed Chartboost load re-runs the whole interstitial cache step, which also preloads
		// AppLovin again.
		CacheInterstial();
	}
	
	static void didCacheInterstitial( ChartboostSDK.CBLocation location )
	{
		Debug.Log( "Chartboost interstial cached location= " + location );
	}
	
	
	static void didFailToLoadRewardedVideo( ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error )
	{
		CacheRewardedVideo();
	}
	
	static void didCacheRewardedVideo( ChartboostSDK.CBLocation location )
	{
		Debug.Log( "Chartboost rewarded video cached location= " + location );
	}
	
	/// <summary>
	/// Completion goes through GiveAward, the same path that AppLovin's approval event takes in
	/// AdHelper.
	/// </summary>
	static void didCompleteRewardedVideo( ChartboostSDK.CBLocation location, int val )
	{
		Debug.Log( "Chartboost rewarded video completed location= " + location + " val= " + val );
		GiveAward();
	}
	
	
	public delegate void AdManagerDelegate();
	
}
