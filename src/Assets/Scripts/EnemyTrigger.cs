/*
 * When the player enters this sphere trigger, it asks creatorPlace to provoke small or big enemies
 * according to type, then disables the SphereCollider so this fires once.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
	public EnemyCreatorPlace creatorPlace;
	public Constants.EnemyTriggerType type;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.CompareTag("Player"))
		{
			if (type == Constants.EnemyTriggerType.kEnemyTriggerSmall)
			{
				creatorPlace.ProvokeSmallEnemies();
			}
			else
			{
				creatorPlace.ProvokeBigEnemy();
			}
			GetComponent<SphereCollider>().enabled = false;
		}
	}
}
