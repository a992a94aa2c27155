/*
 * Main-menu button handlers that forward to the Menu assigned in the inspector. The more-games
 * button shows an AdManager interstitial instead, and the level button reads a level number from
 * the clicked button's name. The Battle handlers do nothing.
 */
using UnityEngine;

public class MenuClickHandler : MonoBehaviour {

	public Menu menu;
	
	void Start ()
	{
	
	} 
	
	
	public void WildPlayClicked()
	{
		menu.StartWildPlay();
	}
	
	
	public void FamilyClicked()
	{
		menu.ShowFamilyMenu();
	}
	
	
	public void MoreGamesClocked()
	{
		AdManager.ShowInterstial();
	}
	
	
	public void KillsClicked()
	{
		menu.ShowKillsMenu();
	}
	
	
	public void UpgradesClicked()
	{
		menu.ShowUpgradesMenu( false );
	}
	
	
	public void BattlesBackClicked()
	{
		menu.HideBattlesMenu();
	}
	
	
	public void FamilyBackClicked()
	{
		menu.HideFamilyMenu();
	}
	
	
	public void KillsBackClicked()
	{
		menu.HideKillsMenu();
	}
	
	
	public void AdventuresBackClicked()
	{
		menu.HideAdventuresMenu();
	}
	
	
	public void UpgradesBackClicked()
	{
		menu.HideUpgradesMenu();
	}

	
	
	public void StrengthUpgradeClicked()
	{
		menu.UpgradeStength();
	}
	
	public void SpeedUpgradeClicked()
	{
		menu.UpgradeSpeed();
	}
	
	public void StaminaUpgradeClicked()
	{
		menu.UpgradeStamina();
	}
	
	
	/// <summary>
	/// Reads UIButton.current, so this must be called from a button click while that is set.
	/// </summary>
	public void LevelButtonClicked()
	{
		string name = UIButton.current.name;
		int levelId = 0;
		
		string levelValue = string.Empty;
		// A 14-character name yields its last two characters, and any other length yields only its
		// last one. For example, a 14-character name ending in "12" gives 12, and a shorter name
		// ending in "7" gives 7.
		if( name.Length == 14 )
		{
			levelValue = name.Substring( name.Length - 2, 2 );
		}
		else
		{
			levelValue = name.Substring( name.Length - 1, 1 );
		}
		
		// If parsing fails, levelId is set to 0, and that 0 is still passed to LoadAdventure.
		int.TryParse( levelValue, out levelId );
		
		menu.LoadAdventure( levelId );
	}
	
	public void Battle1Clicked()
	{
	}
	
	
	public void Battle2Clicked()
	{
	}
	

	public void Battle3Clicked()
	{
	}
	
	
	public void Battle4Clicked()
	{
	}
	
	
	public void Battle5Clicked()
	{
	}
	
	
	public void Battle6Clicked()
	{
	}
	
	
	public void UpgradesPopupClicked()
	{
		menu.HideUpgradesPopup();
	}
	
	
	public void ShowRewardedVideo()
	{
		menu.ShowRewardedVideo();
	}
	
	
	public void HowToPlayClicked()
	{
		menu.ShowHowToPlayMenu();
	}
	
	
	public void HowToPlayBackClicked()
	{
		menu.HideHowToPlayMenu();
	}
	
	
	public void BossPressed()
	{
		menu.ShowBossMenu();
	}
	
	
	public void BossBackPressed()
	{
		menu.HideBossMenu();
	}
}
