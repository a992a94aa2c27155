/*
 * Drives one family member that, once unlocked, can be sent to fight an enemy and then walk home.
 * It is unlocked either from Controller's saved state in Start or when the player bumps into it
 * while it is idle and locked. Help puts it in Running toward a point offset from the target
 * enemy. FixedUpdate moves it by setting the rigidbody velocity, switches to Attacking within 3
 * units, and deals damage every physics step until the target dies or goes inactive, then it goes
 * idle. Update raycasts ahead in the moving states and sidesteps obstacles, saving the interrupted
 * state in prevState.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyMember : MonoBehaviour
{
	public GameObject model;
	public Transform homeTransform;
	public AudioSource speakSource;
	public int familyNumber;
	public float speed;
	public float normalColliderHeight;
	public float flyingColliderHeight;
	public bool canFly;

	/// <summary>
	/// Stays -1 until Start reads the collider centre, and DecreaseColliderHeight does nothing
	/// while it is -1.
	/// </summary>
	private float normalYValue = -1;
	
	private Transform myTransform;
	private Transform targetTransform;
	private Rigidbody myRigidBody;
	
	private Constants.FamilyMemberState state;
	/// <summary>
	/// The state interrupted by ChangeDirection, restored once the path ahead is clear.
	/// </summary>
	private Constants.FamilyMemberState prevState;
	private List<string> animations;
	private bool canHelp;
	private bool isGrounded;
	private bool isHelping;
	private bool isWaitingForAttack;
	private bool canReturnBack;
	/// <summary>
	/// Seconds since the member left terrain or water; GetMoveDownValue pushes it down once this
	/// passes 0.25.
	/// </summary>
	private float inAirTime;
	
	/// <summary>
	/// Distance ahead of the target used for the running goal; Help stores it as an absolute value.
	/// </summary>
	private float posChangeVal;
	private float flyYValue;
	private Vector3 targetDirection;
	private Vector3 myLastPos;
	
	private Renderer childRenderer;

	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		myRigidBody = rigidbody;
		
		animations = new List<string>();
		
		GetAllAnimations();
		
		state = Constants.FamilyMemberState.kFamilyMemberFree;
		
		BecomeIdle();

		if (Controller.IsFamilyMemberUnlocked(familyNumber))
		{
			myTransform.position = homeTransform.position;
			// Only the yaw is copied from the player, so the member faces the same way as the
			// player.
			myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, GameController.SharedController().player.transform.localEulerAngles.y, myTransform.eulerAngles.z);
			canHelp = true;
		}
		else
		{
			canHelp = false;
		}

		isGrounded = true;
		isHelping = false;
		isWaitingForAttack = false;
		canReturnBack = false;

		childRenderer = GetComponentInChildren<Renderer>();

		normalYValue = GetComponent<BoxCollider>().center.y;

		// Runs after normalYValue is read; any earlier call would be skipped by its -1 guard.
		DecreaseColliderHeight();
	}

	public bool CanHelp
	{
		get
		{
			return canHelp;
		}
	}
	
	/// <summary>
	/// Only acts while helping. It cancels any pending Invoke of this method, clears the target,
	/// and starts the run home.
	/// </summary>
	public void ReturnBack()
	{
		if (isHelping)
		{
			canReturnBack = true;

			CancelInvoke("ReturnBack");
			isHelping = false;
			targetTransform = null;
			GoBackHome();

			IncreaseColliderHeight();
		}
	}

	// Update is called once per frame
	void Update()
	{
		UpdateAirTime();

		// Obstacle checks run only while moving or attacking; idle members never raycast.
		if (state == Constants.FamilyMemberState.kFamilyMemberRunning || 
			state == Constants.FamilyMemberState.kFamilyMemberRunningBack ||
			state == Constants.FamilyMemberState.kFamilyMemberChangingDirection || 
			state == Constants.FamilyMemberState.kFamilyMemberAttacking)
		{
			CheckInFront();
		}
	}

	void FixedUpdate()
	{
		if (state == Constants.FamilyMemberState.kFamilyMemberRunning)
		{
			Vector3 moveVector = Vector3.zero;
			// The goal is a point in front of the enemy, offset by targetDirection in the enemy's
			// frame. For example, posChangeVal 5 and direction (0.2, 0) give the enemy's position
			// plus its local (1, 0, 5).
			Vector3 target = targetTransform.position + (targetTransform.TransformDirection(new Vector3(targetDirection.x, targetDirection.y, 1)) * posChangeVal);
			float attackDistance = 3;
			
			if (Vector3.Distance(target, myTransform.position) < attackDistance)
			{
				myRigidBody.velocity = Vector3.zero;
				myTransform.LookAt(targetTransform);
				// Stops the enemy so that it stays in reach while it is attacked.
				targetTransform.GetComponent<Enemy>().Stop();
				DecreaseColliderHeight();
				SetStateAndAnim(Constants.FamilyMemberState.kFamilyMemberAttacking, 2);
			}
			else
			{
				Vector3 dir = Vector3.Normalize(target - myTransform.position);
				dir.y = 0;
				
				float distance = 10;
				
				// Turns gradually toward the goal instead of snapping, and the goal's vertical
				// part is dropped.
				myTransform.forward = Vector3.Slerp(myTransform.forward, dir, Time.fixedDeltaTime * 5);
				
				if (Vector3.Distance(target, myTransform.position) < distance)
				{
					// Within 10 units the speed drops to 75%, easing the approach to the attack
					// range.
					moveVector = myTransform.forward * speed * 0.75f * Time.fixedDeltaTime;
				}
				else
				{
					moveVector = myTransform.forward * speed * Time.fixedDeltaTime;
				}

				float downValue = GetMoveDownValue();

				if (downValue != -1)
				{
					moveVector.y = downValue;
				}
					
				myRigidBody.velocity = moveVector;
			}

			myLastPos = myTransform.position;
		}
		else if (state == Constants.FamilyMemberState.kFamilyMemberAttacking)
		{
			Vector3 moveVector = Vector3.zero;

			if (!isGrounded)
			{
				// Holds the member down onto the ground while it attacks in mid-air.
				moveVector.y = -10;
			}

			myRigidBody.velocity = moveVector;
			
			if (targetTransform.gameObject.activeSelf && targetTransform.GetComponent<Enemy>().State != Constants.EnemyState.kEnemyDead)
			{
				// Damage per physics step is the integer part of 10% of strength. Strength 57
				// gives 5, and strength below 10 gives 0.
				bool isDead = targetTransform.GetComponent<Enemy>().ApplyDamage((int)(Controller.GetStrength() * 0.1f));
				
				if (isDead)
				{
					// Forcing is needed here, because SetStateAndAnim otherwise refuses to leave
					// Attacking.
					BecomeIdle(true);
				}
			}
			else
			{
				BecomeIdle(true);
			}
		}
		else if (state == Constants.FamilyMemberState.kFamilyMemberRunningBack)
		{
			Vector3 moveVector = Vector3.zero;
			Vector3 target = homeTransform.position;
			float attackDistance = 2;
			
			if (Vector3.Distance(target, myTransform.position) < attackDistance)
			{
				BecomeIdle();
			}	
			else
			{
				Vector3 dir = Vector3.Normalize(target - myTransform.position);
				dir.y = 0;

				myTransform.forward = Vector3.Slerp(myTransform.forward, dir, Time.fixedDeltaTime * 5);
				moveVector = myTransform.forward * speed * Time.fixedDeltaTime;

				float downValue = GetMoveDownValue();

				if (downValue != -1)
				{
					moveVector.y = downValue;
				}
				
				myRigidBody.velocity = moveVector;
			}
		}
		else if (state == Constants.FamilyMemberState.kFamilyMemberChangingDirection)
		{
			// In this state movement comes from ChangeDirection in Update; here the only step is
			// to give up if the target died or went inactive.
			if (targetTransform)
			{
				if (targetTransform.gameObject.activeSelf)
				{
					bool isDead = targetTransform.GetComponent<Enemy>().IsHealthZero;

					if (isDead)
					{
						BecomeIdle(true);
					}
				}
				else
				{
					BecomeIdle(true);
				}
			}

			myLastPos = myTransform.position;
		}
		else if (state == Constants.FamilyMemberState.kFamilyMemberIdle)
		{
			PlayAnimation(0);
			DecreaseColliderHeight();
			
			// Falls at a fixed speed until grounded, then freezes the rigidbody completely; Help
			// and GoBackHome reopen it with FreezeRotation.
			if (!IsGrounded() && myRigidBody.constraints != RigidbodyConstraints.FreezeAll)
			{
				myRigidBody.velocity = new Vector3(0, -10, 0);
			}
			else
			{
				myRigidBody.constraints = RigidbodyConstraints.FreezeAll;
			}
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.transform.CompareTag("Player"))
		{
			Unlock();
		}
		else if (other.gameObject.CompareTag("Terrain") || other.gameObject.CompareTag("Water"))
		{
			isGrounded = true;
			inAirTime = 0;
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.CompareTag("Terrain") || other.gameObject.CompareTag("Water"))
		{
			isGrounded = false;
		}
	}

	/// <summary>
	/// Only flying members change their collider; this sets the taller flying size and the
	/// flyYValue centre.
	/// </summary>
	void IncreaseColliderHeight()
	{
		if (canFly)
		{
			BoxCollider myCollider = GetComponent<BoxCollider>();
			myCollider.size = new Vector3(myCollider.size.x, flyingColliderHeight, myCollider.size.z);
			myCollider.center = new Vector3(myCollider.center.x, flyYValue, myCollider.center.z);
		}
	}

	void DecreaseColliderHeight()
	{
		if (canFly && normalYValue != -1)
		{
			BoxCollider myCollider = GetComponent<BoxCollider>();
			myCollider.size = new Vector3(myCollider.size.x, normalColliderHeight, myCollider.size.z);
			myCollider.center = new Vector3(myCollider.center.x, normalYValue, myCollider.center.z);
		}
	}

	void CheckInFront()
	{
		RaycastHit hit;
		// Starts the ray a quarter of the collider's height below its centre and casts 2 units
		// forward.
		float minus = -(collider.bounds.extents.y/2);

		bool didCast = Physics.Raycast(new Vector3(collider.bounds.center.x, collider.bounds.center.y + minus, collider.bounds.center.z), transform.forward, out hit, 2);

		if (didCast)
		{
			if (hit.transform.GetComponent<Enemy>() || hit.transform.CompareTag("Tree"))
			{
				// The member's own collider is ignored.
				if (hit.transform.gameObject != gameObject)
				{
					if (hit.transform.GetComponent<Enemy>())
					{
						if (hit.transform.GetComponent<Enemy>().State != Constants.EnemyState.kEnemyDead)
						{
							ChangeDirection(hit);
						}
						else
						{
							// A dead enemy does not block the path, so the interrupted state and
							// its animation come back.
							state = prevState;
							
							if (state == Constants.FamilyMemberState.kFamilyMemberIdle)
							{
								SetStateAndAnim(state, 0);
							}
							else if (state == Constants.FamilyMemberState.kFamilyMemberAttacking)
							{
								SetStateAndAnim(state, 2);
							}

							if (targetTransform)
							{
								if (targetTransform.gameObject.activeSelf)
								{
									bool isDead = targetTransform.GetComponent<Enemy>().IsHealthZero;
									
									if (isDead)
									{
										BecomeIdle(true);
									}
								}
								else
								{
									BecomeIdle(true);
								}
							}
						}
					}
					else
					{
						ChangeDirection(hit);
					}
				}
			}
		}
		else
		{
			// With the path clear, a sidestepping member resumes what it was doing.
			if (state == Constants.FamilyMemberState.kFamilyMemberChangingDirection)
			{
				state = prevState;
			}
			else 
			{
				if (targetTransform)
				{
					if (targetTransform.gameObject.activeSelf)
					{
						bool isDead = targetTransform.GetComponent<Enemy>().IsHealthZero;
						
						if (isDead)
						{
							BecomeIdle(true);
						}
					}
					else
					{
						BecomeIdle(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Saves prevState only on entering ChangingDirection, so repeated hits keep the original
	/// state. It then nudges the member sideways, away from the side where the obstacle lies. At
	/// 0.02 s per frame the nudge is 0.1 units.
	/// </summary>
	void ChangeDirection(RaycastHit hit)
	{
		if (state != Constants.FamilyMemberState.kFamilyMemberChangingDirection)
		{
			prevState = state;
			state = Constants.FamilyMemberState.kFamilyMemberChangingDirection;
		}

		Vector3 dir = myTransform.InverseTransformPoint(hit.transform.position);
		Vector3 moveVector = Vector3.zero;
		
		if (dir.x > 0)
		{
			moveVector = -myTransform.right;
		}
		else
		{
			moveVector = myTransform.right;
		}

		myTransform.position = Vector3.Lerp(myTransform.position, myTransform.position + moveVector, Time.deltaTime * 5);
	}

	void GoBackHome()
	{	
		IncreaseColliderHeight();
		myRigidBody.constraints = RigidbodyConstraints.FreezeRotation;
		myRigidBody.velocity = Vector3.zero;
		SetStateAndAnim(Constants.FamilyMemberState.kFamilyMemberRunningBack, 1);
	}

	/// <summary>
	/// Returns -1 to mean no change to the vertical velocity. After 0.25 s in the air it returns a
	/// downward speed equal to the horizontal z speed.
	/// </summary>
	float GetMoveDownValue()
	{
		float downValue = -1;
		
		if (inAirTime > 0.25f)
		{
			downValue = -Mathf.Abs (myRigidBody.velocity.z);
		}

		return downValue;
	}

	void UpdateAirTime()
	{
		if (!isGrounded)
		{
			inAirTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Does nothing when the member is already idle or dead. isForced lets it break out of
	/// Attacking.
	/// </summary>
	public void BecomeIdle(bool isForced = false)
	{	
		if (state != Constants.FamilyMemberState.kFamilyMemberIdle && state != Constants.FamilyMemberState.kFamilyMemberDead)
		{
			SetStateAndAnim(Constants.FamilyMemberState.kFamilyMemberIdle, 0, isForced);

			DecreaseColliderHeight();
		}
	}

	/// <summary>
	/// Unlocks only an idle, locked member, saves the unlock to Controller, plays its voice and
	/// sends it home.
	/// </summary>
	void Unlock()
	{
		if (state == Constants.FamilyMemberState.kFamilyMemberIdle && !canHelp && !Controller.IsFamilyMemberUnlocked(familyNumber))
		{
			canHelp = true;

			Controller.UnlockFamilyMember(familyNumber);
			
			speakSource.Play();

			GoBackHome();//go home	
		}
	}

	void RotateOnSlope()
	{
		RaycastHit hit;
		
		Ray myRay= new Ray (collider.bounds.center, Vector3.down);
		
		if (Physics.Raycast(myRay, out hit, collider.bounds.extents.y * 2))
		{
			if (hit.transform.tag.Equals("Terrain") || hit.transform.tag.Equals("Water"))
			{
				Quaternion q = Quaternion.FromToRotation(transform.up, hit.normal) * myTransform.rotation;
				q.eulerAngles = new Vector3(q.eulerAngles.x, q.eulerAngles.y, myTransform.rotation.z);
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, q, Time.deltaTime * 2);
			}
			else
			{
				myTransform.localEulerAngles = new Vector3(0, myTransform.localEulerAngles.y, 0);
			}
		}
	}

	/// <summary>
	/// Fills animations in the Animation component's own order. Index 0 is played when idle, 1 when
	/// running and 2 when attacking.
	/// </summary>
	void GetAllAnimations()
	{
		foreach (AnimationState myAnim in model.animation) 
		{
			animations.Add(myAnim.name);
		}
	}

	/// <summary>
	/// Changes state only if the new state differs and the member is neither dead nor attacking.
	/// Forcing bypasses the attacking lock but never the dead one. Returns the clip length, or -1
	/// when the state is unchanged.
	/// </summary>
	float SetStateAndAnim(Constants.FamilyMemberState newState, int animNumber, bool isForcing = false)
	{
		if (((state != newState && state != Constants.FamilyMemberState.kFamilyMemberDead && 
		      state != Constants.FamilyMemberState.kFamilyMemberAttacking) || 
		     	(isForcing && state != Constants.FamilyMemberState.kFamilyMemberDead)) ) 
		{
			state = newState;		
			return PlayAnimation(animNumber);
		}
		
		return -1;
	}

	float PlayAnimation(int index)
	{
		// CrossFade is skipped while the clip already plays, so calling this every physics step
		// does not restart it.
		if (!model.animation.IsPlaying(animations[index]))
		{
			model.animation.CrossFade(animations[index]);
		}
		
		return model.animation.GetClip(animations[index]).length;
	}

	/// <summary>
	/// Places the member 40 units behind the player, shifted sideways by familyNumber; member 3
	/// goes to the player's local (4, 0, -40). It then drops a ray from height 500 and rests the
	/// member 4 units above the hit.
	/// </summary>
	void SetHelpingPosition()
	{
		float x = 0;

		switch (familyNumber)
		{
		case 1:
			x = -0.1f;
			break;
		case 2:
			x = 0;
			break;
		case 3:
			x = 0.1f;
			break;
		case 4:
			x = 0.2f;
			break;
		}

		Vector3 pos = GameController.SharedController().player.transform.TransformPoint(new Vector3(x, 0, -1) * 40);
		pos.y = 500;

		myTransform.position = pos;
		
		RaycastHit hit;
		
		if (Physics.Raycast(pos, Vector3.down, out hit, float.PositiveInfinity))
		{
			myTransform.position = new Vector3(hit.point.x, hit.point.y + 4, hit.point.z);
		}		
	}

	bool IsGrounded()
	{
		// Casts from the pivot down by half the collider height plus 0.1.
		return Physics.Raycast(myTransform.position, -Vector3.up, collider.bounds.extents.y + 0.1f);
	}
	
	/// <summary>
	/// Accepts the request only when the member is unlocked and idle or running back. It returns
	/// true only if the member was teleported behind the player, which happens when it is over 20
	/// units away and its renderer is out of view.
	/// </summary>
	public bool Help(float pChangeVal, Vector3 direction, Transform myTarget)
	{
		bool putChild = false;

		if (canHelp)
		{
			if (state == Constants.FamilyMemberState.kFamilyMemberIdle || state == Constants.FamilyMemberState.kFamilyMemberRunningBack)
			{
				myRigidBody.constraints = RigidbodyConstraints.FreezeRotation;

				pChangeVal = Mathf.Abs(pChangeVal);
				posChangeVal = pChangeVal;

				float playerDistance = Vector3.Distance(myTransform.position, GameController.SharedController().player.transform.position);

				putChild = false;

				if (playerDistance > 20 && childRenderer && !childRenderer.isVisible)
				{
					putChild = true;

					SetHelpingPosition();
				}

				targetDirection = direction;
				targetTransform = myTarget;
				
				myLastPos = Vector3.zero;
				SetStateAndAnim(Constants.FamilyMemberState.kFamilyMemberRunning, 1);
				isHelping = true;
				canReturnBack = true;
				// Clears the airborne state, so the downward push cannot start right after a
				// teleport.
				isGrounded = true;

				IncreaseColliderHeight();
			}
		}

		return putChild;
	}
	
	public bool IsHelping
	{
		get
		{
			return isHelping;
		}
	}
}
