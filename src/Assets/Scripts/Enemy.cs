/*
 * Runs one enemy's life. Reset parks it as free, and Init snaps it onto the surface below and sets
 * it running. FixedUpdate chases the player and bites once a second, or runs away when the enemy
 * deals no damage. ApplyDamage records a kill and schedules Remove three seconds later, which
 * hides the enemy and hands it back to the enemy generator. Movement happens only while
 * GameController allows interaction.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public Constants.EnemyType type;
	public Constants.ExtraType extra;
	public int maxHealth;
	public int damage;
	public int points;
	public float speed;
	public float attackDistance;

	private int health;
	private float attackTime;
	private Constants.EnemyState state;

	public Constants.EnemyType Type
	{
		get
		{
			return type;
		}
	}

	public Constants.EnemyState State
	{
		get
		{
			return state;
		}
	}

	public bool IsHealthZero
	{
		get
		{
			return health <= 0;
		}
	}

	public bool IsFree()
	{
		return state == Constants.EnemyState.kEnemyFree;
	}

	public void Reset()
	{
		CancelInvoke();
		health = maxHealth;
		state = Constants.EnemyState.kEnemyFree;
	}

	public void Init()
	{
		RaycastHit hit;

		if (Physics.Raycast(transform.position, Vector3.down, out hit, float.PositiveInfinity))
		{
			transform.position = hit.point;
		}

		health = maxHealth;
		state = Constants.EnemyState.kEnemyRunning;
	}

	public void Stop()
	{
		state = Constants.EnemyState.kEnemyIdle;
	}

	void FixedUpdate()
	{
		// Zeroed on every step, so the enemy stands still whenever the checks below return early.
		rigidbody.velocity = Vector3.zero;

		if (!GameController.SharedController().CanInteract || state == Constants.EnemyState.kEnemyFree || state == Constants.EnemyState.kEnemyIdle || state == Constants.EnemyState.kEnemyDead)
		{
			return;
		}

		Player player = GameController.SharedController().player;
		Vector3 direction = player.transform.position - transform.position;
		direction.y = 0;

		// A harmless enemy flees straight away from the player at its speed and keeps its state.
		if (damage == 0)
		{
			rigidbody.velocity = -direction.normalized * speed;
		}
		else if (direction.magnitude > attackDistance)
		{
			state = Constants.EnemyState.kEnemyRunning;
			rigidbody.velocity = direction.normalized * speed;
		}
		else
		{
			state = Constants.EnemyState.kEnemyAttacking;
			// At 0.02 s per step, 50 steps in range deal one bite. The timer is not cleared when
			// the player escapes, so part of a second carries over.
			attackTime += Time.fixedDeltaTime;

			if (attackTime >= 1)
			{
				attackTime = 0;
				player.ApplyDamage(damage);
			}
		}
	}

	public bool ApplyDamage(int value)
	{
		health -= value;

		if (health > 0)
		{
			return false;
		}

		state = Constants.EnemyState.kEnemyDead;
		Controller.AddKill(type);
		Controller.AddPoints(points);
		GameController.SharedController().EnemyKilled(type);
		// If the enemy is reset first, Reset's CancelInvoke drops this pending Remove.
		Invoke("Remove", 3);
		return true;
	}

	public void Remove()
	{
		gameObject.SetActive(false);
		GameController.SharedController().enemyGenerator.ReduceEnemies(this);
	}
}
