/*
 * Runs one round of the Game scene, and other scripts reach it through the static instance set in
 * Awake. In normal play Update starts the round once CameraMove finishes; in adventures Start
 * shows the start panel and AdventuresPlayClicked starts the round. Enemy deaths arrive through
 * EnemyKilled, which counts toward the adventure goal and ends the round when the goal is met, and
 * PlayerDied ends it on failure. The state gates CanInteract, which Player and Enemy check on
 * every physics step, and pausing freezes that movement through Time.timeScale.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public Player player;
	public CameraMove cameraMove;
	public EnemyGenerator enemyGenerator;
	public FamilyMember[] familyMembers;
	public AdventuresPanel adventuresPanel;
	public GameObject pausePanel;
	public UILabel messageLabel;
	public float helpDistance;
	public float returnBackTime;
	
	/// <summary>
	/// Set by Awake; each Game load replaces it with that scene's controller.
	/// </summary>
	private static GameController instance;
	private Constants.GameState state;
	private Constants.AdventuresPanelType panelType;
	private Constants.AdventuresData data;
	/// <summary>
	/// One counter per adventure target, parallel to KillCount and TargetType. It exists only in
	/// adventure rounds, which is why EnemyKilled returns early in normal play.
	/// </summary>
	private int[] kills;
	
	
	public static GameController SharedController()
	{
		return instance;
	}
	
	
	void Awake()
	{
		instance = this;
	}
	
	
	void Start()
	{
		// timeScale is static, so without this reset a pause left at 0 when leaving the scene
		// would carry into this one.
		Time.timeScale = 1;
		state = Constants.GameState.kGameStateNotStarted;
		
		if( Controller.GetGameType() == Constants.GameType.kGameTypeAdventures )
		{
			data = Controller.GetAdventureData( Controller.GetAdventureLevel() );
			kills = new int[ data.KillCount().Length ];
			ShowAdventuresPanel( Constants.AdventuresPanelType.kAdventuresPanelStart, "Adventure", 0 );
		}
	}
	
	
	void Update()
	{
		if( state == Constants.GameState.kGameStateNotStarted && Controller.GetGameType() == Constants.GameType.kGameTypeNormal && cameraMove.IsAnimDone )
		{
			StartGame();
		}
	}
	
	
	void StartGame()
	{
		state = Constants.GameState.kGameStateStarted;
		adventuresPanel.gameObject.SetActive( false );
		enemyGenerator.Init( Constants.ExtraType.kExtraNone, 0, Constants.EnemyType.kEnemyNone );
	}
	
	
	void ShowAdventuresPanel( Constants.AdventuresPanelType type, string title, int stars )
	{
		panelType = type;
		adventuresPanel.Init( type, title, data.Heading(), data.Description(), stars );
	}
	
	
	public bool CanInteract
	{
		get
		{
			return state == Constants.GameState.kGameStateStarted;
		}
	}
	
	
	public bool HasGameStarted
	{
		get
		{
			return state == Constants.GameState.kGameStateStarted || state == Constants.GameState.kGameStatePaused;
		}
	}
	
	
	public void PauseGame( bool isPaused )
	{
		state = isPaused ? Constants.GameState.kGameStatePaused : Constants.GameState.kGameStateStarted;
		Time.timeScale = isPaused ? 0 : 1;
		pausePanel.SetActive( isPaused );
	}
	
	
	public void HomePressed()
	{
		Application.LoadLevel( "Menu" );
	}
	
	
	public void RestartPressed()
	{
		Application.LoadLevel( "Game" );
	}
	
	
	public void UpgradesPressed()
	{
		Menu.isFromGame = true;
		Application.LoadLevel( "Menu" );
	}
	
	
	public void AdventuresPlayClicked()
	{
		if( panelType == Constants.AdventuresPanelType.kAdventuresPanelCompleted )
		{
			// Moves to the next level and wraps after ten: level 3 leads to 4, and level 10 leads
			// back to 1.
			Controller.SetGameType( Constants.GameType.kGameTypeAdventures, Controller.GetAdventureLevel() % 10 + 1 );
			Application.LoadLevel( "Game" );
		}
		else if( state == Constants.GameState.kGameStateNotStarted )
		{
			StartGame();
		}
	}
	
	
	public void EnemyKilled( Constants.EnemyType type )
	{
		if( Controller.GetGameType() != Constants.GameType.kGameTypeAdventures || !CanInteract )
		{
			return;
		}
		
		bool isCompleted = true;
		for( int index = 0; index < kills.Length; index++ )
		{
			if( data.TargetType()[ index ] == type )
			{
				kills[ index ]++;
			}
			// Every slot must reach its count. A kill counts in each slot whose target matches.
			isCompleted = isCompleted && kills[ index ] >= data.KillCount()[ index ];
		}
		
		if( isCompleted )
		{
			state = Constants.GameState.kGameStateEnded;
			enemyGenerator.StopGeneration();
			Controller.AddPoints( data.BonusValue() );
			// Integer stars from the health left. With stamina 100, health 100 gives 3, 60 gives 1
			// + 120/100 = 2, and 40 gives 1.
			ShowAdventuresPanel( Constants.AdventuresPanelType.kAdventuresPanelCompleted, "Completed", 1 + 2 * player.health / Controller.GetStamina() );
		}
	}
	
	
	public void PlayerDied()
	{
		state = Constants.GameState.kGameStateEnded;
		enemyGenerator.StopGeneration();
		
		if( Controller.GetGameType() == Constants.GameType.kGameTypeAdventures )
		{
			ShowAdventuresPanel( Constants.AdventuresPanelType.kAdventuresPanelFailed, "Failed", 0 );
		}
		else
		{
			messageLabel.text = "Game Over";
		}
	}
	
	
	public Enemy NearestEnemy( float distance )
	{
		Enemy nearest = null;
		// The search radius shrinks to each closer live enemy found, so the result is the nearest
		// one within the starting distance. Ties go to the enemy found later, and null means none
		// is in range.
		foreach( Enemy enemy in FindObjectsOfType( typeof( Enemy ) ) )
		{
			float current = Vector3.Distance( enemy.transform.position, player.transform.position );
			if( enemy.State != Constants.EnemyState.kEnemyDead && current <= distance )
			{
				nearest = enemy;
				distance = current;
			}
		}
		return nearest;
	}
	
	
	public void AskForHelp()
	{
		Constants.HelpState helpState = Constants.HelpState.kHelpNoFamily;
		Enemy enemy = NearestEnemy( helpDistance );
		
		foreach( FamilyMember member in familyMembers )
		{
			if( member.CanHelp )
			{
				// Each member that can help overrides the no-family state. All such members are
				// sent at the same enemy and called back by ReturnBack after returnBackTime
				// seconds.
				helpState = enemy ? Constants.HelpState.kHelpOn : Constants.HelpState.kHelpNoEnemy;
				if( enemy )
				{
					member.Help( 0, Vector3.zero, enemy.transform );
					member.Invoke( "ReturnBack", returnBackTime );
				}
			}
		}
		
		string[] messages = { "No family to help", "No enemy near", "Family is coming" };
		// Indexed by the HelpState number, so the order of this array has to follow that enum.
		messageLabel.text = messages[ (int)helpState ];
	}
}
