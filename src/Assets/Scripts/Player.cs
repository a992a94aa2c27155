/*
 * Joystick axes turn and drive the player only while the round is interactive. Health starts at
 * the stamina stat, Attack hits the nearest live enemy in reach with the strength stat, and the
 * hit that first brings health to zero reports the death once.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public float turnSpeed;
	public float attackDistance;
	public int health;

	void Start()
	{
		health = Controller.GetStamina();
	}

	void FixedUpdate()
	{
		rigidbody.velocity = Vector3.zero;

		if (GameController.SharedController().CanInteract)
		{
			transform.eulerAngles += new Vector3(0, Input.GetAxis("Horizontal") * turnSpeed * Time.fixedDeltaTime, 0);
			rigidbody.velocity = -transform.forward * Input.GetAxis("Vertical") * Controller.GetSpeed();
		}
	}

	public void Attack()
	{
		Enemy enemy = GameController.SharedController().NearestEnemy(attackDistance);

		if (enemy)
		{
			enemy.ApplyDamage(Controller.GetStrength());
		}
	}

	public void ApplyDamage(int damage)
	{
		if (health > 0)
		{
			health = Mathf.Max(health - damage, 0);

			if (health == 0)
			{
				GameController.SharedController().PlayerDied();
			}
		}
	}
}
