/*
 * A persistent object that registers AdManager's platform callbacks while it is enabled. It turns
 * AppLovin event strings into rewards and ad reloads.
 */
using UnityEngine;

public class AdHelper : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	
	void OnEnable()
	{
		// The object's name is given to AppLovin so that its events reach onAppLovinEventReceived
		// on this object.
		AdManager.RegisterCallbacks( gameObject.name );
	}
	
	
	void OnDisable()
	{
		AdManager.UnRegisterCallbacks();
	}
	
	
	void onAppLovinEventReceived( string ev )
	{
		if( ev.Contains( "REWARDAPPROVEDINFO" ) )
		{
			print( "Applovin completed rewarded" );
			AdManager.GiveAward();
		}
		else if( ev.Contains( "LOADEDREWARDED" ) )
		{}
		else if( ev.Contains( "LOADREWARDEDFAILED" ) )
		{}
		else if( ev.Contains( "HIDDENREWARDED" ) )
		{
			AppLovin.LoadRewardedInterstitial();
		}
		else if( ev.Contains( "DISPLAYEDINTER" ) )
		{}
		else if( ev.Contains( "HIDDENINTER" ) )
		{
			AppLovin.PreloadInterstitial();
		}
		else if( ev.Contains( "LOADEDINTER" ) )
		{}
		else if( ev.Equals( "LOADINTERFAILED" ) )
		{
		}
	}
}
