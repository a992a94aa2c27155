/*
 * Fills in and shows the adventure panel. The start form shows the heading and hides the stars and
 * the home and restart buttons. The failed and completed forms show the stars and those buttons
 * and hide the heading instead.
 */
using UnityEngine;

public class AdventuresPanel : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel headingLabel;
	public UILabel descriptionLabel;
	public UISprite[] stars;
	public UIButton restartButton;
	public UIButton homeButton;
	public UIButton playButton;
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	
	public void Init( Constants.AdventuresPanelType type, string title, string heading, string desc, int totalStars ) 
	{
		gameObject.SetActive( true );
		titleLabel.text = title;
		descriptionLabel.text = desc;
		
		if( type == Constants.AdventuresPanelType.kAdventuresPanelStart )
		{
			homeButton.gameObject.SetActive( false );
			restartButton.gameObject.SetActive( false );
			
			headingLabel.gameObject.SetActive( true );
			
			
			foreach( UISprite star in stars )
			{
				star.gameObject.SetActive( false );
			}
			
			headingLabel.text = heading;
		}
		else
		{
			homeButton.gameObject.SetActive( true );
			restartButton.gameObject.SetActive( true );
			
			if( type == Constants.AdventuresPanelType.kAdventuresPanelFailed )
			{
				// Only the failed form changes the play button here.
				playButton.gameObject.SetActive( false );
			}
			
			
			foreach( UISprite star in stars )
			{
				star.gameObject.SetActive( true );
			}
			
			headingLabel.gameObject.SetActive( false );
			
			for( int index = 0; index < stars.Length; index++ )
			{
				string spriteName = stars[ index ].spriteName;
				// Stars past the earned count get "_Background" appended to their current sprite
				// name. For example, totalStars 2 with three stars changes only the third star,
				// and 0 changes all of them.
				if( index + 1 > totalStars )
				{
					spriteName += "_Background";
				}
				stars[ index ].spriteName = spriteName;
			}
		}
	}
}
