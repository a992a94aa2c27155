/*
 * Wakes its fixed small enemies where they stand, or asks the shared enemy generator to place a
 * croc.
 */
using UnityEngine;

public class EnemyCreatorPlace : MonoBehaviour
{
	public Enemy[] smallEnemies;

	public void ProvokeSmallEnemies()
	{
		foreach (Enemy enemy in smallEnemies)
		{
			enemy.Init();
		}
	}

	public void ProvokeBigEnemy()
	{
		GameController.SharedController().enemyGenerator.PlaceCroc();
	}
}
