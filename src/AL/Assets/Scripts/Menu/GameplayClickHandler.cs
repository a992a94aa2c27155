/*
 * Button handlers for the in-game interface that forward each click to the shared GameController,
 * the main camera's KTCamera or AdManager. Attack and pause act only while the game has started
 * and interaction is on.
 */
using UnityEngine;

public class GameplayClickHandler : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	
	
	public void AttackClicked()
	{
		if( GameController.SharedController().CanInteract && GameController.SharedController().HasGameStarted )
		{
			GameController.SharedController().player.Attack();
		}
	}
	
	
	
	public void PauseClicked()
	{
		if( GameController.SharedController().CanInteract && GameController.SharedController().HasGameStarted )
		{
			GameController.SharedController().PauseGame( true );
		}
	}
	
	
	
	public void HomeClicked()
	{
		GameController.SharedController().HomePressed();
	}

	
	
	public void RestartClicked()
	{
		GameController.SharedController().RestartPressed();
		
		Controller.UpdateRestartCount();
		int count = Controller.GetRestartCount();
		
		// Shows an interstitial on every second restart, on Android only: counts 2 and 4 show one,
		// and 1 and 3 do not. The count is updated before it is read.
		if( count > 0 && count % 2 == 0 && Application.platform == RuntimePlatform.Android )
		{
			AdManager.ShowInterstial();
		}
	}
	
	
	public void ResumeClicked()
	{
		// The CanInteract check is the reverse of PauseClicked's, so resume acts only while
		// interaction is off.
		if( !GameController.SharedController().CanInteract && GameController.SharedController().HasGameStarted )
		{
			GameController.SharedController().PauseGame( false );
		}
	}
	
	
	public void AdventuresPlayClicked()
	{
		GameController.SharedController().AdventuresPlayClicked();
	}
	
	
	public void UpgradesClicked()
	{
		GameController.SharedController().UpgradesPressed();
	}
	
	
	public void CameraClicked()
	{
		Camera.main.GetComponent<KTCamera>().SwitchCamera();
	}
	
	
	public void CallClicked()
	{
		GameController.SharedController().AskForHelp();
	}
	
	
	public void ShowMoreGames()
	{
		AdManager.ShowMoreApps();
	}
}
