/*
 * Keeps a pool of enemy instances and places them around the player. Init adds up six of the
 * per-type counts into maxEnemies. Outside battle mode it then creates the whole pool inactive
 * under enemyPool, places a first wave close to the player, and schedules PlaceRegularEnemies
 * every 10 seconds. Each placement asks GetEnemyToAdd for a free pooled enemy of a randomly
 * weighted type and positions it relative to the player's transform. totalEnemies counts the
 * enemies placed so far; ReduceEnemies lowers it, and no more are placed once it reaches
 * maxEnemies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour
{
	/// <summary>
	/// Parent transform for every created instance; Init moves it under the parent of this object's
	/// root.
	/// </summary>
	public Transform enemyPool;
	
	/// <summary>
	/// Prefabs indexed in the order GenerateAllEnemies uses: 0 fox, 1 bear, 2 horse, 3 croc, 4
	/// doberman, 5 wolf, 6 rabbit, 7 chicken, 8 duck. An index is only read when its count is above
	/// zero.
	/// </summary>
	public Enemy[] enemies;

	/// <summary>
	/// Base distance from the player that GetAddValue spreads randomly.
	/// </summary>
	public float placementDifference;
	
	public int maxFox;
	public int maxBear;
	public int maxHorse;
	public int maxCroc;
	public int maxDoberman;
	public int maxWolf;
	public int maxRabbit;
	public int maxChicken;
	public int maxDuck;
	/// <summary>
	/// Set in Init to the sum of the fox, croc, rabbit, chicken, duck and doberman counts. It caps
	/// totalEnemies and is the upper bound of the roll in GetEnemyTypeToAdd.
	/// </summary>
	private int maxEnemies;

	/// <summary>
	/// Grows by the full planned count in PlaceEnemies and shrinks by one in ReduceEnemies.
	/// </summary>
	private int totalEnemies;	
	
	/// <summary>
	/// Holds pooled and special instances. It is created in Init, so other methods must not run
	/// before Init.
	/// </summary>
	private List<Enemy> enemyList;
	
	// Use this for initialization
	void Start ()
	{
	}

	void OnDestroy()
	{
		// Cancels the repeating placement scheduled in Init.
		StopGeneration();
	}
	
	void GenerateAllEnemies()
	{
		GenerateEnemies(0, maxFox);
		GenerateEnemies(1, maxBear);
		GenerateEnemies(2, maxHorse);	
		GenerateEnemies(3, maxCroc);
		GenerateEnemies(4, maxDoberman);
		GenerateEnemies(5, maxWolf);
		GenerateEnemies(6, maxRabbit);
		GenerateEnemies(7, maxChicken);
		GenerateEnemies(8, maxDuck);
	}
	
	/// <summary>
	/// Creates maxCount copies of enemies[index], each reset, inactive and parented to enemyPool,
	/// so placement can later reuse them instead of instantiating.
	/// </summary>
	void GenerateEnemies(int index, int maxCount)
	{
		for (int i = 0; i < maxCount; i++) 
		{
			Enemy currentEnemy = Instantiate(enemies[index]) as Enemy;
			currentEnemy.Reset();
			currentEnemy.gameObject.SetActive(false);
			enemyList.Add(currentEnemy);
			currentEnemy.transform.parent = enemyPool;
		}	
	}

	/// <summary>
	/// Draws a random type and scans the pool for the first free enemy of that type. If none is
	/// free, it draws a type different from the one just tried and scans again. It stops when an
	/// enemy is found, or returns null once GetEnemyTypeToAdd reports kEnemyNone.
	/// </summary>
	Enemy GetEnemyToAdd()
	{
		Enemy currentEnemy = null;
		
		Constants.EnemyType currentEnemyType = GetEnemyTypeToAdd(Constants.EnemyType.kEnemyNone);
		
		bool isOn = true;
		
		do 
		{
			for (int i = 0; i < enemyList.Count; i++) 
			{
				if (enemyList[i].IsFree() && enemyList[i].Type == currentEnemyType)
				{
					currentEnemy = enemyList[i];
					break;
				}
			}
			
			if (currentEnemy != null)
			{
				isOn = false;
			}
			else
			{
				currentEnemyType = GetEnemyTypeToAdd(currentEnemyType);
				
				if (currentEnemyType == Constants.EnemyType.kEnemyNone)
				{
					currentEnemy = null;
					isOn = false;
				}
			}
			
		} while (isOn);

		return currentEnemy;
	}

	/// <summary>
	/// Rerolls until the type differs from oldType. With kEnemyNone as oldType, the first roll is
	/// accepted unless the time limit is hit.
	/// </summary>
	Constants.EnemyType GetEnemyTypeToAdd(Constants.EnemyType oldType)
	{
		Constants.EnemyType currentEnemyType = Constants.EnemyType.kEnemyNone;

		float addValue = 0;

		do 
		{
			// Gives 1..maxEnemies, because the int overload of Random.Range excludes its upper
			// bound.
			int randomNumber = UnityEngine.Random.Range(0, maxEnemies) + 1;
			
			// Rolls above 16 keep this fox default.
			currentEnemyType = Constants.EnemyType.kEnemyFox;

			// The branches are tested in order, so the overlapping bounds resolve to 1-2 fox, 3-8
			// rabbit, 9-10 chicken, 11-12 doberman and 13-16 duck.
			if (randomNumber <= 2)
			{
				currentEnemyType = Constants.EnemyType.kEnemyFox;
			}
			else if (randomNumber <= 8 && randomNumber >= 2)
			{
				currentEnemyType = Constants.EnemyType.kEnemyRabbit;
			}
			else if (randomNumber <= 10 && randomNumber >= 7)
			{
				currentEnemyType = Constants.EnemyType.kEnemyChicken;
			}				
			else if (randomNumber <= 12 && randomNumber >= 10)
			{
				currentEnemyType = Constants.EnemyType.kEnemyDoberman;
			}
			else if (randomNumber <= 16 && randomNumber >= 12)
			{
				currentEnemyType = Constants.EnemyType.kEnemyDuck;
			}

			// Time.deltaTime does not change within one frame, so this caps the rerolls. For
			// example, at 0.05 s per frame the fifth roll brings the sum to 0.25 > 0.24 and
			// kEnemyNone is returned.
			addValue += Time.deltaTime;
			if (addValue > 0.24f)
			{
				currentEnemyType = Constants.EnemyType.kEnemyNone;
				break;
			}
			
		} while (currentEnemyType == oldType);
		
		return currentEnemyType;
	}
	
	void PlaceRegularEnemies()
	{
		PlaceEnemies(false);	
	}

	/// <summary>
	/// Decides how many enemies to place this round, lays out one direction and offset per slot,
	/// and adds an enemy for each slot.
	/// </summary>
	void PlaceEnemies(bool areInitialOnes, int maxEnemiesToPlace = -1)
	{
		if (totalEnemies < maxEnemies)
		{
			int maxPlacement = 0;
			int diff = maxEnemies - totalEnemies;

			// Example with maxEnemies 20: totalEnemies 12 gives diff 8, so 3 to 5 enemies are
			// placed; totalEnemies 17 gives diff 3, so just 1. The else branch is reached only
			// when an explicit count is passed and diff is over 5.
			if (maxEnemiesToPlace == -1 && diff > 5)
			{
				maxPlacement = UnityEngine.Random.Range(2, 5) + 1;
			}
			else if (diff <= 5)
			{
				maxPlacement = 1;
			}
			else 
			{
				maxPlacement = maxEnemiesToPlace;
			}

			// Slots are filled in this order: behind the player, left, right, then right and left
			// again with random world offsets.
			Vector3[] directionList = new Vector3[maxPlacement];
			Vector2[] distAddList = new Vector2[maxPlacement];
			int directionIndex = 0;

			//Place front
			directionList[0] = Vector3.back;
			distAddList[0] = Vector2.zero;

			if (maxPlacement > 1)
			{
				//Place left
				directionList[1] = Vector3.left;
				distAddList[1] = Vector2.zero;
			}

			if (maxPlacement > 2)
			{
				//Place right
				directionList[2] = Vector3.right;
				distAddList[2] = Vector2.zero;
			}

			if (maxPlacement > 3)
			{
				//Place right
				directionList[3] = Vector3.right;
				// The z part of the random offset is negated, moving this slot toward negative
				// world z.
				Vector2 addVal = GetXAndZRandomAddValues(areInitialOnes);
				distAddList[3] = new Vector2(addVal.x, -addVal.y);
			}

			if (maxPlacement > 4)
			{
				//Place left
				directionList[4] = Vector3.left;
				Vector2 addVal = GetXAndZRandomAddValues(areInitialOnes);
				distAddList[4] = new Vector2(-addVal.x, -addVal.y);
			}

			for (directionIndex = 0; directionIndex < maxPlacement; directionIndex++) 
			{
				// In battle mode the slot index picks the enemy from the list directly; otherwise
				// AddEnemy draws a free pooled enemy.
				if (Controller.GetGameType() == Constants.GameType.kGameTypeBattles)
				{
					AddEnemy(directionList[directionIndex], areInitialOnes, distAddList[directionIndex], enemyList[directionIndex]);
				}
				else
				{
					AddEnemy(directionList[directionIndex], areInitialOnes, distAddList[directionIndex], null);
				}
			}
			
			// The full planned count is added even if AddEnemy found no free enemy for some slots.
			totalEnemies += maxPlacement;
		}
	}

	/// <summary>
	/// Returns placementDifference plus 10..29, minus a further 10..29 for initial placements. With
	/// placementDifference 50 that is 60..79 for regular placements and 31..69 for initial ones.
	/// </summary>
	float GetAddValue(bool areInitialOnes)
	{
		float addValue = placementDifference;
		
		addValue += UnityEngine.Random.Range(10,30);
		
		if (areInitialOnes)
		{
			addValue -= UnityEngine.Random.Range(10,30); 
		}
		
		return addValue;
	}

	/// <summary>
	/// Each component is 30..69. For initial placements a further 30..49 is subtracted, which gives
	/// -19..39.
	/// </summary>
	Vector2 GetXAndZRandomAddValues(bool areInitialOnes)
	{
		int randomX = UnityEngine.Random.Range(30, 70);
		int randomZ = UnityEngine.Random.Range(30, 70);
		
		if (areInitialOnes)
		{
			randomX -= UnityEngine.Random.Range(30,50); 
			randomZ -= UnityEngine.Random.Range(30,50); 
		}
		
		return new Vector2(randomX, randomZ);
	}

	/// <summary>
	/// Uses the given enemy or a free pooled one. The spot is dir scaled by GetAddValue in the
	/// player's local space, plus the world x/z offset in addVector. Nothing happens when no enemy
	/// is available.
	/// </summary>
	void AddEnemy(Vector3 dir, bool areInitialOnes, Vector2 addVector, Enemy enemy)
	{
		if (enemy == null)
		{
			enemy = GetEnemyToAdd();
		}
		
		if (enemy != null)
		{
			Vector3 randomPlace = GameController.SharedController().player.transform.TransformPoint(dir * GetAddValue(areInitialOnes));
			randomPlace = new Vector3(randomPlace.x + addVector.x, randomPlace.y, randomPlace.z + addVector.y);
			// The height is always set to 200, whatever the ground height at that point.
			randomPlace.y = 200;
			enemy.transform.position = randomPlace;
			enemy.gameObject.SetActive(true);
			enemy.Init();
		}		
	}

	/// <summary>
	/// Same as AddEnemy, but at a fixed 30 units along dir from the player and with no random
	/// offset.
	/// </summary>
	void AddColliderDefinedEnemy(Vector3 dir, Enemy enemy)
	{
		if (enemy == null)
		{
			enemy = GetEnemyToAdd();
		}
		
		if (enemy != null)
		{
			Vector3 randomPlace = GameController.SharedController().player.transform.TransformPoint(dir * 30);
			randomPlace.y = 200;
			enemy.transform.position = randomPlace;
			enemy.gameObject.SetActive(true);
			enemy.Init();
		}		
	}

	void AddSpecialEnemy(Constants.ExtraType extra, int extraCount, Constants.EnemyType parentType)
	{
		int index = 0;
		Enemy firstEnemy = null;
		bool shouldAddLast = false;

		// A roll of 0-4 puts the group behind the player, 5-9 to the left and 10-14 to the right,
		// each with chance 1/3.
		int directionIndex = UnityEngine.Random.Range(0, 15);
		
		Vector3 dir1 = Vector3.zero;
		Vector3 dir2 = Vector3.zero;
		Vector3 dir3 = Vector3.zero;
		Vector3 dir4 = Vector3.zero;

		// The four directions differ only by this small sideways component, so the group stands
		// close together along one line from the player.
		float diff = 0.04f;
		
		if (directionIndex < 5)
		{
			dir1 = new Vector3(-diff, 0, -1);
			dir2 = new Vector3(0, 0, -1); 
			dir3 = new Vector3(diff, 0, -1);
			dir4 = new Vector3(diff * 1.5f, 0, -1);
		}
		else if (directionIndex < 10)
		{
			dir1 = new Vector3(-1, 0, -diff);
			dir2 = new Vector3(-1, 0, 0); 
			dir3 = new Vector3(-1, 0, diff);
			dir4 = new Vector3(-1, 0, diff * 1.5f);
		}
		else if (directionIndex < 15)
		{
			dir1 = new Vector3(1, 0, -diff);
			dir2 = new Vector3(1, 0, 0); 
			dir3 = new Vector3(1, 0, diff);
			dir4 = new Vector3(1, 0, diff * 1.5f);
		}
		
		// Distance is GetAddValue(false) + 30, which is placementDifference + 40..59.
		float addValue = GetAddValue(false);
		addValue += 30;
		// One offset is shared by all four spots, so the group keeps its spacing.
		Vector2 randomAdd = GetXAndZRandomAddValues(false);

		Vector3 randomPlace1 = GameController.SharedController().player.transform.TransformPoint(dir1 * addValue);
		Vector3 randomPlace2 = GameController.SharedController().player.transform.TransformPoint(dir2 * addValue);
		Vector3 randomPlace3 = GameController.SharedController().player.transform.TransformPoint(dir3 * addValue);
		Vector3 randomPlace4 = GameController.SharedController().player.transform.TransformPoint(dir4 * addValue);

		randomPlace1 = new Vector3(randomPlace1.x + randomAdd.x, randomPlace1.y, randomPlace1.z + randomAdd.y);
		randomPlace2 = new Vector3(randomPlace2.x + randomAdd.x, randomPlace2.y, randomPlace2.z + randomAdd.y);
		randomPlace3 = new Vector3(randomPlace3.x + randomAdd.x, randomPlace3.y, randomPlace3.z + randomAdd.y);
		randomPlace4 = new Vector3(randomPlace4.x + randomAdd.x, randomPlace4.y, randomPlace4.z + randomAdd.y);

		AddSpecialEnemy(enemies[index], randomPlace1);
		AddSpecialEnemy(firstEnemy, randomPlace2);
		AddSpecialEnemy(enemies[index], randomPlace3);
		
		if (shouldAddLast)
		{
			AddSpecialEnemy(enemies[index], randomPlace4);
		}
	}

	/// <summary>
	/// Instantiates a new enemy outside the pooled counts, places it active at pos, and registers
	/// it in enemyList under enemyPool.
	/// </summary>
	void AddSpecialEnemy(Enemy prefab, Vector3 pos)
	{
		Enemy instance = Instantiate(prefab) as Enemy;
		instance.Reset();
		instance.transform.position = pos;
		instance.gameObject.SetActive(true);
		enemyList.Add(instance);
		instance.transform.parent = enemyPool;
		instance.Init();
	}
	
	/// <summary>
	/// Must run before any placement, because it sets maxEnemies, resets totalEnemies and creates
	/// enemyList. In battle mode it stops there, with an empty list and nothing scheduled.
	/// </summary>
	public void Init(Constants.ExtraType extra, int extraCount, Constants.EnemyType parentType)
	{
		// Moves the pool so that it sits beside this object's root rather than inside this
		// object's hierarchy.
		enemyPool.transform.parent = this.transform.root.parent;

		maxEnemies = maxFox + maxCroc + maxRabbit + maxChicken + maxDuck + maxDoberman;
		totalEnemies = 0;
		enemyList = new List<Enemy>();
		
		if (Controller.GetGameType() != Constants.GameType.kGameTypeBattles)
		{
			GenerateAllEnemies();

			PlaceEnemies(true);

			// The first regular wave comes 10 s after Init, and another comes every 10 s until
			// CancelInvoke.
			InvokeRepeating("PlaceRegularEnemies", 10.0f, 10.0f);
		}
	}
	
	/// <summary>
	/// Frees one placement slot. Enemies with no extra are reset and stay in the pool for reuse.
	/// Others are removed from enemyList and passed to Destroy, and only if the list holds them.
	/// </summary>
	public void ReduceEnemies(Enemy enemy)
	{
		totalEnemies--;
		
		if (enemy.extra == Constants.ExtraType.kExtraNone) 
		{
			enemy.Reset();
		}
		else
		{
			if (enemyList.Contains(enemy))
			{
				enemyList.Remove(enemy);
				Destroy(enemy);
			}
		}
	}
	
	public void StopGeneration()
	{
		// Cancels every Invoke on this behaviour, including the repeating PlaceRegularEnemies.
		CancelInvoke();
	}

	/// <summary>
	/// Takes the first inactive croc in the list, using activeSelf rather than IsFree, and places
	/// it 30 units from the player.
	/// </summary>
	public void PlaceCroc()
	{
		Enemy enemy = null;

		for (int i = 0; i < enemyList.Count; i++) 
		{
			if (enemyList[i].Type == Constants.EnemyType.kEnemyCroc && !enemyList[i].gameObject.activeSelf)
			{
				enemy = enemyList[i];
				break;
			}
		}

		if (enemy != null)
		{
			Vector3 dir = Vector3.back;
			
			// 0-4 left, 5-9 right, and 10-14 keep the default of behind, each with chance 1/3.
			int directionIndex = UnityEngine.Random.Range(0, 15);
			
			if (directionIndex < 5)
			{
				dir = Vector3.left;
			}
			else if (directionIndex < 10)
			{
				dir = Vector3.right;
			}
			
			AddColliderDefinedEnemy(dir, enemy);

			print("place croc");
		}
		else
		{
			print("cannot place croc");
		}
	}
}
