/*
 * Shared enums for enemy, player, camera, game, family-member, panel and help states, plus a
 * read-only struct describing an adventure's goal and reward.
 */
using UnityEngine;

public static class Constants
{
	public enum EnemyState
	{
		kEnemyFree,
		kEnemyIdle,
		kEnemyRunning,
		kEnemyDead,
		kEnemyChangingDirection,
		kEnemyAttacking
	};
	
	public enum EnemyType
	{
		/// <summary>
		/// As the first member it has value 0, which is also what an uninitialised EnemyType field
		/// holds.
		/// </summary>
		kEnemyNone,
		kEnemyFox,
		kEnemyBear,
		kEnemyHorse,
		kEnemyCroc,
		kEnemyDoberman,
		kEnemyWolf, 
		kEnemyRabbit, 
		kEnemyChicken, 
		kEnemyDuck
	}; 
	//Animal Type
	
	public enum EnemyTriggerType
	{
		kEnemyTriggerSmall,
		kEnemyTriggerBig
	};
	//The type of trigger
	
	public enum ExtraType
	{
		kExtraNone,
		kExtraMate,
		kExtraSpecialLion,
		kExtraBabyElephant,
		kExtraBabyWarthog,
		/// <summary>
		/// Its underlying value is 5, the number of members declared before it.
		/// </summary>
		kExtraCount,
	};
	
	/// <summary>
	/// Fields are private and set only by the constructor, and the accessor methods return them.
	/// The two arrays are returned by reference, so a caller that changes an element changes the
	/// stored data.
	/// </summary>
	public struct AdventuresData
	{
		string heading;
		string description;
		Constants.EnemyType[] targetType;
		int[] killCount;
		int bonusValue;
		
		Constants.ExtraType extraType;
		int extraCount;
		
		/// <summary>
		/// The struct's default value, for example from new AdventuresData(), bypasses this
		/// constructor and leaves the strings and arrays null and the numbers zero.
		/// </summary>
		public AdventuresData( string heading, string description, int[] killCount, int bonusValue, Constants.EnemyType[] targetType, Constants.ExtraType extraType, int extraCount ) 
		{
			this.heading = heading;
			this.description = description;
			this.killCount = killCount;
			this.bonusValue = bonusValue;
			this.targetType = targetType;
			
			this.extraType = extraType;
			this.extraCount = extraCount;
		}
		
		public string Heading() 
		{
			return heading;
		}
		
		public string Description() 
		{
			return description;
		}
		
		public int[] KillCount() 
		{
			return killCount;
		}
		
		public int BonusValue() 
		{
			return bonusValue;
		}
		
		public Constants.EnemyType[] TargetType() 
		{
			return targetType;
		}
		
		public Constants.ExtraType Extra() 
		{
			return extraType;
		}
		
		public int ExtraCount() 
		{
			return extraCount;
		}
	};
	
	public enum PlayerState
	{
		kPlayerIdle,
		kPlayerWalking,
		kPlayerRunning,
		kPlayerJumpingUp,
		kPlayerJumpingDown,
		kPlayerAttacking,
		kPlayerTakingDamage,
		kPlayerDead
	};
	
	public enum CameraState
	{
		kCameraStarting,
		kCameraBack,
		kCameraTop,
		kCameraRotating
	};
	
	public enum GameState
	{
		kGameStateNotStarted,
		kGameStateStarted,
		kGameStatePaused,
		kGameStateEnded,
	};
	
	public enum GameType
	{
		kGameTypeNormal,
		kGameTypeAdventures,
		kGameTypeBattles
	};
	
	public enum FamilyMemberState
	{
		kFamilyMemberIdle,
		kFamilyMemberRunning,
		kFamilyMemberDead,
		kFamilyMemberAttacking,
		kFamilyMemberRunningBack,
		kFamilyMemberFree,
		kFamilyMemberChangingDirection
	};
	
	public enum AdventuresPanelType
	{
		kAdventuresPanelStart,
		kAdventuresPanelFailed,
		kAdventuresPanelCompleted,
	};
	
	
	public enum HelpState
	{
		kHelpNoFamily,
		kHelpNoEnemy,
		kHelpOn
	};
}
