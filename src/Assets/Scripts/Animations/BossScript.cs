/*
 * Shows which of four bosses are unlocked. UpdateAnimations reads each unlock flag from Controller
 * and plays that boss's death clip if it is unlocked, otherwise its idle clip. Nothing runs until
 * a caller invokes UpdateAnimations.
 */
using UnityEngine;

public class BossScript : MonoBehaviour {

	public Animation crocAnimation;
	public Animation batAnimation;
	public Animation bearAnimation;
	public Animation horseAnimation;
	
	public string crocIdleAnim;
	public string crocDeathAnim;
	public string batIdleAnim;
	public string batDeathAnim;
	public string bearIdleAnim;
	public string bearDeathAnim;
	public string horseIdleAnim;
	public string horseDeathAnim;
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	
	
	/// <summary>
	/// The four bosses are handled independently, so any mix of death and idle clips can play at
	/// once. Clip names come from the inspector strings.
	/// </summary>
	public void UpdateAnimations()
	{
		bool crocValue = Controller.IsCrocBossUnlocked();
		bool batValue = Controller.IsBatBossUnlocked();
		bool bearValue = Controller.IsBearBossUnlocked();
		bool horseValue = Controller.IsHorseBossUnlocked();
		
		if( crocValue )
		{
			crocAnimation.Play( crocDeathAnim );
		}
		else
		{
			crocAnimation.Play( crocIdleAnim );
		}
		
		
		if( batValue )
		{
			batAnimation.Play( batDeathAnim );
		}
		else
		{
			batAnimation.Play( batIdleAnim );
		}
		
		
		if( bearValue )
		{
			bearAnimation.Play( bearDeathAnim );
		}
		else
		{
			bearAnimation.Play( bearIdleAnim );
		}
		
		
		if( horseValue )
		{
			horseAnimation.Play( horseDeathAnim );
		}
		else
		{
			horseAnimation.Play( horseIdleAnim );
		}
	}
}
