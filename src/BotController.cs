/*
 * Drives a roaming bot. Each frame while the game is in play, it moves the bot according to its
 * current state and rerolls a random state every two seconds. When the player is within follow
 * range, an aggressive bot turns toward the player and a calm one turns away. Damage comes in
 * through GetHit, which lowers health and updates the shared resource health bar. At zero health,
 * Update calls Death, which enables looting, plays the death animation and calls Disappear.
 * Disappear drops the bot from BotSpawnPoint.allBots, sinks it and destroys it. Trigger and
 * collision handlers set wtmr, which pauses decisions while the bot turns away from water or
 * obstacles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LootItem))]
public class BotController : MonoBehaviour
{
	// var
	public BotState State = BotState.Walk;
	[Header("Тип бота")]
	public BotType Type;
	/// <summary>
	/// Changed by StartFollow and StopFollow, and by Update: once the bot is damaged, Calm becomes
	/// Aggressive and Weak becomes Flee.
	/// </summary>
	public BotAggressiveness BehaviourType = BotAggressiveness.Aggressive;
	public ItemType botType;
	[Header("Тип анимации")]
	public bool WithAnimation;
	public bool IsAnimation;
	public GameObject AnimationObject;
	public GameObject[] particleWhileAttack;

	[Header("Настройка бота")]
	public int Scores; // баллы игрока при убийстве этого бота
	public int Experience = 50; // прибавление опыта при убийстве этого бота
	public float HealthCurrent; // текущее здоровья
	public int HealthMax = 10; // максимальное здорвье
	public float MoveSpeed = 1f; // скорость перемещения бота
	public float WaterHeight;
	public float FarDistance = 180.0f;
	public float DistanceToFollow = 60.0f; // дистанция на которое бот будет преследовать игрока
	public float DistanceToAttack = 2.2f; // дистанция удара
	public Transform AttackingPlace;
	public float ChanceToAttack = 100f;
	public int Damage = 2; // урон наносимый игроку
	public float AttackTime = 1.5f; // задержка между атаками
	public float CurrentDistance; // текущее расстояние до игрока
	bool isAlive = true;
	/// <summary>
	/// Seconds a dead bot waits in DelayedDestroy; it drops to zero at once when the player is more
	/// than 100 units away.
	/// </summary>
	float deadTimer = 60f;
	bool canAttack = true; // управляет атакой(мы не будем наносить урон сразу после нашей серии ударов)
	//starting behaviour
	public bool canShoot;
	public bool isElite; // мы не будем останавливать алый прицел на бота
	public bool canMoveInWater;

	[Header("Звуки Атаки/Урона/Смерти")]
	// sounds start
	public AudioSource soundAttack;
	public AudioSource soundGetHit;
	public AudioSource soundDeath;
	/// <summary>
	/// True only when all three sources are assigned. It gates only the death sound; PlaySound
	/// itself returns on an unassigned source.
	/// </summary>
	private bool hasSound = false;
	// sound end

	public void StartFollow()
	{
		BehaviourType = BotAggressiveness.Aggressive;
		followTrigger.SetActive(false);
		stopFollowTrigger.SetActive(true);
	}

	public void StopFollow()
	{
		BehaviourType = BotAggressiveness.Calm;
		followTrigger.SetActive(true);
		stopFollowTrigger.SetActive(false);
	}

	// private
	float runSpeed = 0f;
	float turnSpeed = 0f;
	float attackTimer = 0f;
	/// <summary>
	/// Seconds during which Update skips decisions and chasing. The avoidance handlers set it to 5,
	/// 10 or 3, and Update counts it down to zero.
	/// </summary>
	public float wtmr = 0f;
	float decisionTimer = 0;
	/// <summary>
	/// Zero means the bot is inside its border. OnTriggerExit on a botBorder starts it at 0.01,
	/// after which Update grows it each frame and destroys the bot once it passes 3 seconds.
	/// </summary>
	float outOfBorderTimer = 0;

	public float lastSeenPlayer = 0f;

	//other
	HealthBarResources botHealthBar;
	Transform playerTransform;
	Quaternion savedRotation;
	AudioSource sound;
	Animator animatorbot;
	Animation animationbot;
	Rigidbody rb;
	float barTimer = 0f;
	Quaternion rotationOnDeath;
	/// <summary>
	/// LootItem stays disabled until Death, so a living bot cannot be looted.
	/// </summary>
	void Awake()
	{
		GetComponent<LootItem>().enabled = false;
		HealthCurrent = HealthMax;
		playerTransform = GameController.Instance.playerTransform;
		savedRotation = transform.rotation;
		sound = GetComponent<AudioSource>();

		if (soundAttack != null && soundDeath != null && soundGetHit != null)
			hasSound = true;

		if (IsAnimation)
			animationbot = AnimationObject.GetComponent<Animation>();
		else
			animatorbot = AnimationObject.GetComponent<Animator>();

		rb = GetComponent<Rigidbody>();
	}
	// Use this for initialization
	void Start()
	{
		playerTransform = GameController.Instance.playerTransform;
	}
	void OnEnable()
	{
		State = BotState.Walk;
		PlayAnimation("walk");
		ChangeState(BotState.Walk);
		// Half speed is the wandering pace; chasing raises runSpeed to the full MoveSpeed.
		runSpeed = MoveSpeed / 2;
	}

	/// <summary>
	/// State is assigned before PlayAnimation because the Animator path writes State as an integer.
	/// Walk and Run pick a random yaw rate, so a wandering bot walks in a curve, turning up to 45
	/// or 65 degrees per second.
	/// </summary>
	void ChangeState(BotState newState)
	{
		State = newState;
		if (State == BotState.Idle)
		{
			PlayAnimation("idle");
		}
		else if (State == BotState.Walk)
		{
			PlayAnimation("walk");
			turnSpeed = Random.Range(-45f, 45f);
		}
		else if (State == BotState.Run)
		{
			PlayAnimation("run");
			turnSpeed = Random.Range(-65f, 65f);
		}
		else if (State == BotState.Attack)
		{
			PlayAnimation("attack");
		}
		else if (State == BotState.Death)
		{
			PlayAnimation("death");
		}
	}
	// Update is called once per frame
	void Update()
	{
		// Nothing runs outside the Play state, so every timer freezes while paused.
		if (GameController.Instance.playerData.gameState != GameState.Play) return;
		if (isAlive)
		{
			if (HealthCurrent > 0)
			{
				if (outOfBorderTimer > 0)
					outOfBorderTimer += Time.deltaTime;
				else outOfBorderTimer = 0;
				if (outOfBorderTimer > 3)
				{
					if (BotSpawnPoint.allBots != null)
						if (BotSpawnPoint.allBots.Contains(this.gameObject))
							BotSpawnPoint.allBots.Remove(this.gameObject);
					Destroy(this.gameObject);
				}

				// Measured from AttackingPlace rather than the bot's root. Following, attacking
				// and GetHit all use this distance.
				CurrentDistance = Vector3.Distance(GameController.Instance.playerTransform.position, AttackingPlace.position);
				if (CurrentDistance > FarDistance)
				{
					if (BotSpawnPoint.allBots != null)
						if (BotSpawnPoint.allBots.Contains(this.gameObject))
							BotSpawnPoint.allBots.Remove(this.gameObject);
					Destroy(this.gameObject);
				}
				if (HealthCurrent < HealthMax)
				{
					if (BehaviourType == BotAggressiveness.Calm)
						BehaviourType = BotAggressiveness.Aggressive;
					else if (BehaviourType == BotAggressiveness.Weak)
						BehaviourType = BotAggressiveness.Flee;
				}

				if (State == BotState.Run)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0));
					// Run moves at 4.5 times runSpeed and Walk at 2.5 times; with MoveSpeed 1
					// while wandering (runSpeed 0.5), Walk covers 1.25 units per second and Run
					// 2.25.
					transform.position += transform.forward * runSpeed * 4.5f * Time.deltaTime;
				}
				else if (State == BotState.Walk)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + turnSpeed * Time.deltaTime, 0));
					transform.position += transform.forward * runSpeed * 2.5f * Time.deltaTime;
				}
				else if (State == BotState.Idle)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
				}


				
				// The countdown is clamped to exactly zero so that the equality check below can
				// succeed.
				if (wtmr > 0)
					wtmr -= Time.deltaTime;
				else wtmr = 0;
				if (wtmr == 0)
				{
					
					decisionTimer += Time.deltaTime;
					// Every two seconds a roll from 0 to 9 picks the state: 1 gives Idle (Walk for
					// non-Simple bots), 2 gives Run and 3 gives Walk; the other seven values keep
					// the current state.
					if (decisionTimer > 2)
					{
						decisionTimer = 0;
						int r = Random.Range(0, 10);
						if (r == 1)
						{
							if (Type == BotType.Simple)
								ChangeState(BotState.Idle);
							else
								ChangeState(BotState.Walk);
						}
						else if (r == 2)
						{
							ChangeState(BotState.Run);
						}
						else if (r == 3)
						{
							ChangeState(BotState.Walk);
						}
					}

					
					// CanAttack resets this to 8 whenever it finds a clear line of sight to the
					// player.
					lastSeenPlayer -= Time.deltaTime;

					if (CurrentDistance < DistanceToFollow)
					{
						if (BehaviourType == BotAggressiveness.Aggressive)
						{
							runSpeed = MoveSpeed;
							// calc rotation
							transform.rotation = Quaternion.LookRotation(GameController.Instance.playerTransform.position - transform.position, Vector3.up);
							savedRotation = transform.rotation;
							// Only the yaw is kept, so the bot does not tilt when the player
							// stands higher or lower.
							transform.rotation = Quaternion.Euler(new Vector3(0, savedRotation.eulerAngles.y, 0));


							// The gap between the two thresholds keeps the bot from flickering
							// between states. With DistanceToAttack 2.2, the bot goes idle below
							// 1.76, walks beyond 2.2, and keeps its state in between.
							if (CurrentDistance < DistanceToAttack * 0.8)
							{
								runSpeed = 0.0f;
								ChangeState(BotState.Idle);
							}
							else if (CurrentDistance > DistanceToAttack)
							{
								runSpeed = MoveSpeed;
								ChangeState(BotState.Walk);
							}
						}

						else if (CurrentDistance < DistanceToFollow && BehaviourType == BotAggressiveness.Calm)
						{
							transform.rotation = Quaternion.Euler(new Vector3(0, savedRotation.eulerAngles.y, 0));
							transform.rotation = Quaternion.LookRotation(GameController.Instance.playerTransform.position - transform.position, Vector3.up);
							savedRotation = transform.rotation;
							// Adding 180 degrees makes a calm bot face and walk away from the
							// player.
							transform.rotation = Quaternion.Euler(new Vector3(0, savedRotation.eulerAngles.y + 180, 0));
							runSpeed = MoveSpeed;
						}
						else
						{
							runSpeed = MoveSpeed;
						}
					}
					else
					{
						// Leaving follow range forces Calm and re-arms the follow trigger, even
						// for a bot that was aggressive.
						StopFollow();
					}
				}
			}
			else
			{
				// Saved so that DelayedDestroy can restore the facing the bot had at death.
				rotationOnDeath = savedRotation;
				Death();
			}
		}
		else if (deadTimer > 0)
		{
			DelayedDestroy();
		}
	}

	/// <summary>
	/// A shooting bot needs a clear ray from 0.6 units above itself to the player, and any hit on
	/// layer 16 blocks the shot. Melee bots check distance only.
	/// </summary>
	protected virtual bool CanAttack()
	{
		if (canShoot)
		{
			Vector3 dir = GameController.Instance.playerTransform.position - transform.position;
			Ray ray = new Ray(transform.position + Vector3.up * 0.6f, dir);
			Debug.DrawRay(ray.origin, ray.direction, Color.white, ray.direction.magnitude);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, dir.magnitude, 1 << 16))
			{
				return false;
			}
            lastSeenPlayer = 8;
			return true;
		}
		else
		{
			return CurrentDistance < DistanceToAttack;
		}
	}

	/// <summary>
	/// Shows every attack particle object for 0.2 seconds, then hides them all again.
	/// </summary>
	IEnumerator ParticleShoot()
	{
		for (int i = 0; i < particleWhileAttack.Length; i++)
		{
			particleWhileAttack[i].SetActive(true);
		}
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < particleWhileAttack.Length; i++)
		{
			particleWhileAttack[i].SetActive(false);
		}
	}

	void PlaySound(BotSounds clip)
	{
		AudioSource sound = null;
		if (clip == BotSounds.Attack)
			sound = soundAttack;
		else if (clip == BotSounds.GetHit)
			sound = soundGetHit;
		else if (clip == BotSounds.Death)
			sound = soundDeath;
		if (sound == null) return;
		// The clip is restarted, so hits in quick succession each play the sound from the start.
		if (sound.isPlaying)
			sound.Stop();
		sound.Play();
	}
	void Death()
	{
		if (GetComponent<SkillObject>())
		{
			GetComponent<SkillObject>().Destroy();
		}
		GameController.Instance.healthBarForResources.SetValue(-1, Color.red, isElite);
		isAlive = false;
		GetComponent<LootItem>().enabled = true;
		if (hasSound)
			PlaySound(BotSounds.Death);
		PlayAnimation("death");
		Disappear();
	}
	/// <summary>
	/// проигрывает любую анимацию играющую с компонентом Animation
	/// </summary>
	/// <param name="name">Name.</param>
	public void PlayAnimation(string name)
	{
		if (WithAnimation)
		{
			if (IsAnimation)
			{
				// Run requests on the legacy Animation path play the walk clip.
				if (name == "run" || name == "Armature.000|Armature.000|Armature.001|Armature.001|Armature.001|Armature|Ar" || name == "Armature.000|Armature.000|Armature.001|Armature.001|Armature.001|Armature|Ar")
				{
					name = "walk";
				}
				// A missing clip logs an error instead of crossfading.
				if (animationbot[name])
				{
					animationbot.CrossFade(name);
				}
				else
				{
					Debug.LogError("А ну быстро запилил мне анимацию " + name + " на " + this.name + " боте!");
				}
			}
			else
			{
				// The Animator receives State as an integer and Speed as 0.5 for walk, 1 for run
				// and 0 for idle, attack or death; any other name leaves Speed unchanged.
				animatorbot.SetInteger("State", (int)State);
				switch (name)
				{
					case "walk":
						animatorbot.SetFloat("Speed", 0.5f);
						break;
					case "run":
						animatorbot.SetFloat("Speed", 1f);
						break;
					case "idle":
					case "attack":
					case "death":
						animatorbot.SetFloat("Speed", 0f);
						break;

				}

			}
		}
	}
	/// <summary>
	/// Returns true when this hit brings health to zero or below, with health clamped at 0. The
	/// health bar gets the remaining fraction, so 3 of 10 health shows as 0.3. A hit from beyond
	/// follow range temporarily widens that range.
	/// </summary>
	public bool GetHit(float dmg)
	{
        bool res = false;
        
		HealthCurrent -= dmg;
		if (HealthCurrent <= 0) { HealthCurrent = 0; res = true; } 
		GameController.Instance.healthBarForResources.SetValue(HealthCurrent / HealthMax, Color.red, isElite);
		PlaySound(BotSounds.GetHit);
		if (CurrentDistance > DistanceToFollow)
			StartCoroutine(Follow());
        return res;

	}
    public GameObject followTrigger;
    public GameObject stopFollowTrigger;

	/// <summary>
	/// Sets the follow range to twice the current distance for 20 seconds and then restores it; a
	/// hit from 80 units with a range of 60 raises the range to 160, then back to 60.
	/// </summary>
	IEnumerator Follow()
	{
		print("startFollow");
		float saved = DistanceToFollow;
		DistanceToFollow = CurrentDistance*2;
		yield return new WaitForSeconds(20f);
		DistanceToFollow = saved;
	}

	/// <summary>
	/// Keeps the corpse's rigidbody asleep while deadTimer counts down, and calls Disappear once
	/// the timer runs out.
	/// </summary>
	void DelayedDestroy()
	{
		rb.Sleep();
		savedRotation = rotationOnDeath;
		deadTimer -= Time.deltaTime;
		if (Vector3.Distance(transform.position, GameController.Instance.playerTransform.position) > 100)
			deadTimer = 0f;
		if (deadTimer <= 0)
		{
			Disappear();
		}
	}

	public void Disappear()
	{
		// The bot is removed from the shared list before sinking, so spawners stop counting it at
		// once.
		if (BotSpawnPoint.allBots.Contains(gameObject))
			BotSpawnPoint.allBots.Remove(gameObject);
		StartCoroutine(LateDisappear());
	}

	IEnumerator LateDisappear()
	{
		// Kinematic, so physics does not fight the scripted sinking. Fifty steps of 1/50 unit
		// every 0.03 seconds lower the body one unit over about 1.5 seconds.
		GetComponent<Rigidbody>().isKinematic = true;
		for (int i = 0; i < 50; i++)
		{
			transform.position += Vector3.down * 1 / 50;
			yield return new WaitForSeconds(0.03f);
		}
		Destroy(this.gameObject);
	}

	//ЕЩЕ КОЕ-ЧТО

	void OnTriggerEnter(Collider col)
	{
		// Bots that cannot swim turn 180 degrees at water and skip decisions for 5 seconds.
		// Non-animated, non-Simple bots turn roughly around at other triggers, with 50 degrees of
		// random spread, for 10 seconds.
		if (!canMoveInWater && col.tag != "Player" && HealthCurrent > 0)
		{
			if (col.gameObject.layer == LayerMask.NameToLayer("Water") && Type != BotType.Fish)
			{
				wtmr = 5;
				turnSpeed = 0.0f;
				savedRotation = transform.rotation;
				transform.rotation = Quaternion.Euler(new Vector3(0, savedRotation.eulerAngles.y + 180, 0));
			}
			else if (!WithAnimation && Type != BotType.Simple)
			{
				wtmr = 10;
				turnSpeed = 0.0f;
				savedRotation = transform.rotation;
				transform.rotation = Quaternion.Euler(new Vector3(0, savedRotation.eulerAngles.y + 180 + Random.Range(-50, 50), 0));
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (!canMoveInWater && col.tag != "Player" && HealthCurrent > 0)
		{
			if (col.tag == "botBorder" && Type != BotType.Fish)
				outOfBorderTimer = 0.01f;
		}


	}

	void OnCollisionEnter(Collision col)
	{
		if (!canMoveInWater && !WithAnimation && Type != BotType.Simple)
		{
			// Acts only when no avoidance is already running, so repeated contacts do not keep
			// flipping the bot.
			if (wtmr == 0)
			{
				wtmr = 3;
				turnSpeed = 0.0f;
				savedRotation = transform.rotation;
				transform.rotation = Quaternion.Euler(new Vector3(0, savedRotation.eulerAngles.y + 180 + Random.Range(-50, 50), 0));
			}
		}
	}

	public void SetActive(bool on)
	{
		// Only sets the alive flag; false sends Update into the dead branch.
		isAlive = on;
	}

	private void OnDestroy()
	{
		// Tells the parent spawner, if there is one, that this bot is gone.
		var spawner = GetComponentInParent<BotSpawnPoint>();
		if(spawner!=null)
		{
			spawner.RemoveBot(this.gameObject);
		}
	}

}
