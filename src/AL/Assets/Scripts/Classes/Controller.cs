/*
 * Keeps the player's progress in PlayerPrefs: restart count, unlocked family members and bosses,
 * points, kills per enemy type and skill levels. The current game type and adventure level sit in
 * static fields that last only as long as the process. Skill levels feed the strength, speed and
 * stamina stats and set upgrade prices, and Upgrade pays for them through AddPoints.
 * GetAdventureData builds each adventure's goal from its level number rather than from stored
 * data.
 */
using UnityEngine;

public static class Controller
{
	public static bool canPlayStartingAd = true;
	public static readonly bool isProVersion = false;
	
	private static Constants.GameType gameType = Constants.GameType.kGameTypeNormal;
	private static int adventureLevel = 1;
	/// <summary>
	/// These names are also the PlayerPrefs keys. Their indices 0, 1 and 2 are the skill numbers
	/// that GetStrength, GetSpeed and GetStamina read, and any other skill number throws.
	/// </summary>
	private static string[] skills = { "Strength", "Speed", "Stamina" };
	private static Constants.EnemyType[] targets = { Constants.EnemyType.kEnemyFox, Constants.EnemyType.kEnemyRabbit, Constants.EnemyType.kEnemyChicken, Constants.EnemyType.kEnemyDoberman, Constants.EnemyType.kEnemyDuck };
	
	
	public static void UpdateRestartCount()
	{
		PlayerPrefs.SetInt( "RestartCount", GetRestartCount() + 1 );
	}
	
	public static int GetRestartCount()
	{
		return PlayerPrefs.GetInt( "RestartCount", 0 );
	}
	
	
	public static bool IsFamilyMemberUnlocked( int number )
	{
		return PlayerPrefs.GetInt( "FamilyMember" + number, 0 ) == 1;
	}
	
	public static void UnlockFamilyMember( int number )
	{
		PlayerPrefs.SetInt( "FamilyMember" + number, 1 );
	}
	
	
	public static bool IsCrocBossUnlocked()
	{
		return PlayerPrefs.GetInt( "CrocBoss", 0 ) == 1;
	}
	
	public static bool IsBatBossUnlocked()
	{
		return PlayerPrefs.GetInt( "BatBoss", 0 ) == 1;
	}
	
	public static bool IsBearBossUnlocked()
	{
		return PlayerPrefs.GetInt( "BearBoss", 0 ) == 1;
	}
	
	public static bool IsHorseBossUnlocked()
	{
		return PlayerPrefs.GetInt( "HorseBoss", 0 ) == 1;
	}
	
	
	public static Constants.GameType GetGameType()
	{
		return gameType;
	}
	
	public static void SetGameType( Constants.GameType type, int level )
	{
		gameType = type;
		adventureLevel = level;
	}
	
	public static int GetAdventureLevel()
	{
		return adventureLevel;
	}
	
	
	public static int GetPoints()
	{
		return PlayerPrefs.GetInt( "Points", 0 );
	}
	
	public static void AddPoints( int value )
	{
		PlayerPrefs.SetInt( "Points", GetPoints() + value );
	}
	
	
	public static int GetKills( Constants.EnemyType type )
	{
		return PlayerPrefs.GetInt( "Kills" + (int)type, 0 );
	}
	
	public static void AddKill( Constants.EnemyType type )
	{
		PlayerPrefs.SetInt( "Kills" + (int)type, GetKills( type ) + 1 );
	}
	
	
	public static int GetUpgradeLevel( int skill )
	{
		return PlayerPrefs.GetInt( skills[ skill ], 0 );
	}
	
	public static int GetUpgradePrice( int skill )
	{
		// Each level costs 100 more than the one before: at level 0 the next upgrade costs 100, at
		// level 2 it costs 300.
		return ( GetUpgradeLevel( skill ) + 1 ) * 100;
	}
	
	public static bool Upgrade( int skill )
	{
		int price = GetUpgradePrice( skill );
		// Having exactly the price is enough; with fewer points nothing is spent or raised.
		if( GetPoints() < price )
		{
			return false;
		}
		
		AddPoints( -price );
		PlayerPrefs.SetInt( skills[ skill ], GetUpgradeLevel( skill ) + 1 );
		return true;
	}
	
	public static int GetStrength()
	{
		// Level 2 gives 40 here, and 14 speed and 150 stamina from the two formulas below.
		return 20 + 10 * GetUpgradeLevel( 0 );
	}
	
	public static float GetSpeed()
	{
		return 10 + 2 * GetUpgradeLevel( 1 );
	}
	
	public static int GetStamina()
	{
		return 100 + 25 * GetUpgradeLevel( 2 );
	}
	
	
	public static Constants.AdventuresData GetAdventureData( int level )
	{
		// Targets repeat every five levels, so levels 1 and 6 both hunt the first target. Level 0
		// or below gives a negative index and throws.
		Constants.EnemyType target = targets[ ( level - 1 ) % targets.Length ];
		// The count rises every two levels: levels 1 to 5 give 1, 1, 2, 2, 3. The bonus is level ×
		// 100, so level 5 asks for 3 of the fifth target and pays 500.
		int count = ( level + 1 ) / 2;
		// Substring(6) drops the six-letter kEnemy prefix from the enum name.
		string description = "Kill " + count + " " + target.ToString().Substring( 6 );
		
		return new Constants.AdventuresData( "Adventure " + level, description, new int[] { count }, level * 100, new Constants.EnemyType[] { target }, Constants.ExtraType.kExtraNone, 0 );
	}
}
