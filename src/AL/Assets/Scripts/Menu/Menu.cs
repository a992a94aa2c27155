/*
 * Drives the main menu. Each public method is a button action that opens or closes a panel, starts
 * a game mode by setting Controller's game type and loading the Game scene, or spends points on
 * upgrades. isFromGame is static so it survives the scene load: GameController.UpgradesPressed
 * sets it, Start then opens the upgrade panel, and closing that panel returns to the Game scene.
 * Ad setup runs once per process through a second static flag.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public static bool isFromGame;
	/// <summary>
	/// Static, so AdManager.Init runs once per process rather than on every return to the Menu.
	/// </summary>
	private static bool areAdsStarted;
	
	public FamilyPanel familyPanel;
	public BossScript bossScript;
	public GameObject killsMenu;
	public GameObject upgradesMenu;
	public GameObject upgradesPopup;
	public GameObject howToPlayMenu;
	public GameObject adventuresMenu;
	public GameObject battlesMenu;
	public UILabel[] killsLabels;
	public UILabel[] upgradeLabels;
	public UILabel pointsLabel;
	
	
	void Start()
	{
		if( !areAdsStarted )
		{
			areAdsStarted = true;
			AdManager.Init();
		}
		
		if( isFromGame )
		{
			ShowUpgradesMenu( true );
		}
	}
	
	
	public void StartWildPlay()
	{
		Controller.SetGameType( Constants.GameType.kGameTypeNormal, 0 );
		Application.LoadLevel( "Game" );
	}
	
	
	public void LoadAdventure( int level )
	{
		Controller.SetGameType( Constants.GameType.kGameTypeAdventures, level );
		Application.LoadLevel( "Game" );
	}
	
	
	public void ShowFamilyMenu()
	{
		familyPanel.gameObject.SetActive( true );
		familyPanel.CheckForVisibleMembers();
	}
	
	public void HideFamilyMenu()
	{
		familyPanel.gameObject.SetActive( false );
	}
	
	
	public void ShowKillsMenu()
	{
		killsMenu.SetActive( true );
		for( int index = 0; index < killsLabels.Length; index++ )
		{
			// The label at index i shows the kills of enemy type i + 1.
			killsLabels[ index ].text = Controller.GetKills( (Constants.EnemyType)( index + 1 ) ).ToString();
		}
	}
	
	public void HideKillsMenu()
	{
		killsMenu.SetActive( false );
	}
	
	
	public void ShowUpgradesMenu( bool fromGame )
	{
		// A menu button that passes false also clears a flag left over from the game.
		isFromGame = fromGame;
		upgradesMenu.SetActive( true );
		UpdateUpgradeLabels();
	}
	
	public void HideUpgradesMenu()
	{
		upgradesMenu.SetActive( false );
		if( isFromGame )
		{
			// Cleared before loading so that the next visit to the Menu does not reopen the
			// upgrades.
			isFromGame = false;
			Application.LoadLevel( "Game" );
		}
	}
	
	void UpdateUpgradeLabels()
	{
		for( int skill = 0; skill < upgradeLabels.Length; skill++ )
		{
			upgradeLabels[ skill ].text = Controller.GetUpgradeLevel( skill ) + " (" + Controller.GetUpgradePrice( skill ) + ")";
		}
		pointsLabel.text = Controller.GetPoints().ToString();
	}
	
	
	public void UpgradeStength()
	{
		Upgrade( 0 );
	}
	
	public void UpgradeSpeed()
	{
		Upgrade( 1 );
	}
	
	public void UpgradeStamina()
	{
		Upgrade( 2 );
	}
	
	void Upgrade( int skill )
	{
		// A failed purchase shows the not-enough-points popup; the labels refresh either way.
		if( !Controller.Upgrade( skill ) )
		{
			upgradesPopup.SetActive( true );
		}
		UpdateUpgradeLabels();
	}
	
	public void HideUpgradesPopup()
	{
		upgradesPopup.SetActive( false );
	}
	
	
	public void ShowRewardedVideo()
	{
		// The reward callback is registered before the video starts. Each completed video adds 100
		// points and refreshes the labels.
		AdManager.RegisterRewardVideoCompletion( RewardedVideoCompleted );
		AdManager.ShowRewardedVideo();
	}
	
	void RewardedVideoCompleted()
	{
		Controller.AddPoints( 100 );
		UpdateUpgradeLabels();
	}
	
	
	public void ShowHowToPlayMenu()
	{
		howToPlayMenu.SetActive( true );
	}
	
	public void HideHowToPlayMenu()
	{
		howToPlayMenu.SetActive( false );
	}
	
	
	public void ShowBossMenu()
	{
		bossScript.gameObject.SetActive( true );
		bossScript.UpdateAnimations();
	}
	
	public void HideBossMenu()
	{
		bossScript.gameObject.SetActive( false );
	}
	
	
	public void HideAdventuresMenu()
	{
		adventuresMenu.SetActive( false );
	}
	
	public void HideBattlesMenu()
	{
		battlesMenu.SetActive( false );
	}
}
