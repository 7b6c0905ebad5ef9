/*
 * Runs the enemy life cycle as a delegate state machine: Update calls StateMethod unless dead, and
 * Enter methods swap it. Spawn lasts one frame, then becomes Move, which repeats until the
 * waypoint route ends or a hit arrives. Enemy_Health events drive hits and death. Respawns are
 * requested through ActiveSpawnEvent. Spawn needs spawner set beforehand, and spawner is cleared
 * on kill and level load.
 */
using UnityEngine;

/// <summary>
/// hitAnimLayer and each clip name are joined into Animator state hashes in Start, so clip names
/// must match Animator state names.
/// </summary>
[System.Serializable]
public class AnimationProperties
{
	public bool runByDefault;
	public AnimationClip[] hitAnims;
	public string hitAnimLayer = "Base Layer";
}

public class Enemy_Controller : MonoBehaviour {
	
	public delegate void StateHandle();
	public StateHandle StateMethod;
	
	public Enemy_Spawner spawner;
	public float spawnDelay;
	public float respawnDelay = 3f;
	public bool canRespawn = true;
	public bool hasHitState = true;
	public AnimationProperties animProperties;
	public AudioClip[] shouts;
	public float shoutRandomChance = 0.2f;
	
	private Enemy_Movement _movementScript;
	private Enemy_Health _healthScript;
	private Animator _animator;
	
	private int[] _hitAnimStates;
	private int _currentHitAnimState;
	
	private EnemyState _state;
	
	public EnemyState State
	{
		get { return _state; }
	}
	
	public Enemy_SpawnEvent ActiveSpawnEvent 
	{
		get;
		set;
	}
	
	public Enemy_Movement MovementScript 
	{
		get { return _movementScript; }
	}
	
	private bool _waypointSet;
	private bool _isHit;
	
	void Awake()
	{
		// Lookups are guarded so references already assigned are kept; an Enemy_Health on the same
		// object is required for the subscriptions below.
		if(!_movementScript)
		{
			_movementScript = GetComponent<Enemy_Movement>();
		}
		
		if(!_healthScript)
		{
			_healthScript = GetComponent<Enemy_Health>();
		}
		
		if(!_animator)
		{
			_animator = GetComponent<Animator>();
		}
		
		// Without hasHitState hits never set _isHit, so the enemy never leaves Move for Hit.
		if(hasHitState)
		{
			_healthScript.onHit += new Enemy_Health.EventHandler(Health_OnHit);
		}
		
		_healthScript.onDeath += new Enemy_Health.EventHandler(Health_OnDeath);
	}
	
	void OnDestroy()
	{		
		if(hasHitState && _healthScript != null)
		{
			_healthScript.onHit -= new Enemy_Health.EventHandler(Health_OnHit);
		}
		
		_healthScript.onDeath -= new Enemy_Health.EventHandler(Health_OnDeath);
	}
	
	// Use this for initialization
	void Start ()
	{
		// The enemy starts inactive and Dead until Spawn places and activates it.
		gameObject.SetActiveRecursively(false);
		_state = EnemyState.Dead;
		
		//set animator state hashes to array...
		_hitAnimStates = new int[animProperties.hitAnims.Length];
		
		for(int i = 0; i < animProperties.hitAnims.Length; i++)
		{
			// E.g. "Base Layer" with clip "HitA" hashes "Base Layer.HitA", the value State_Hit
			// compares against.
			_hitAnimStates[i] = Animator.StringToHash(animProperties.hitAnimLayer + "." + animProperties.hitAnims[i].name);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(State != EnemyState.Dead)
		{
			if(StateMethod != null)
			{
				StateMethod();
			}
		}
	}
	
	public void Spawn()
	{
		// When canRespawn is false Spawn does nothing and the enemy stays dead.
		if (canRespawn)
		{
			spawner.waypointPath.ResetPath();
			_movementScript.ResetPath();
			
			_waypointSet = false;
			_isHit = false;
			
			_state = EnemyState.Spawn;
			StateMethod = EnterState_Spawn;
			
			// Called at once so the enemy is placed and activated this frame instead of on the
			// next Update.
			StateMethod();
		}
	}

	public void SpawnAfterDelay(float delay)
	{
		// A call while a spawn is pending is ignored, keeping the first delay.
		if(!IsInvoking("Spawn"))
		{
			Invoke("Spawn", delay);
		}
	}
	
	/// <summary>
	/// Frees the spawn point before the spawner reference is cleared, since it is still needed
	/// here.
	/// </summary>
	public void OnKilled()
	{
		_animator.SetBool("Hit", false);
		
		spawner.waypointPath.ResetPath();
		spawner.Occupied = false;
		_movementScript.ResetPath();
		
		_waypointSet = false;
		
		spawner = null;
		
		// A respawn is requested only when AddEnemiesKilled returns true; otherwise the enemy
		// stays dead.
		if(Level_Manager.Instance.AddEnemiesKilled() == true)
		{
			//this enemy gets a free respawn...
			ActiveSpawnEvent.RequestRespawn(this, respawnDelay);
		}
		
		_state = EnemyState.Dead;
	}
	
	public void OnLevelLoaded()
	{
		_movementScript.ResetPath();
		_waypointSet = false;
		
		if(IsInvoking("Spawn"))
		{
			CancelInvoke("Spawn");
		}
		
		_state = EnemyState.Dead;
		gameObject.SetActiveRecursively(false);
		
		spawner = null;
		
		//respawn no completely captured by Enemy Management now...
		ActiveSpawnEvent.RequestRespawn(this, spawnDelay);
		
		_animator.SetBool("Hit", false);
	}
	
	/// <summary>
	/// Unlike the kill and route-end paths, no respawn is requested here.
	/// </summary>
	public void OnGameOver()
	{
		if(IsInvoking("Spawn"))
		{
			CancelInvoke("Spawn");
		}
		
		if(spawner != null)
		{
			spawner.Occupied = false;
		}
		
		_state = EnemyState.Dead;
		gameObject.SetActiveRecursively(false);
	}
	
	//Spawn State
	void EnterState_Spawn()
	{
		_state = EnemyState.Spawn;
		
		// Placed and aimed before activation, so the model never appears at its old spot.
		transform.position = spawner.transform.position;
		_movementScript.RotateToTarget(spawner.MoveTarget);
		
		//Turn on model...
		gameObject.SetActiveRecursively(true);
		_healthScript.Respawn();
		
		StateMethod = State_Spawn;
	}
	
	void State_Spawn()
	{
		ExitState_Spawn(EnterState_Move);
	}
	
	void ExitState_Spawn(StateHandle targetState)
	{
		StateMethod = targetState;
	}
	
	//Move State
	void EnterState_Move()
	{
		_state = EnemyState.Move;
		
		_movementScript.SteerForTarget(spawner.MoveTarget);
		
		_animator.SetBool(Animator.StringToHash("DefaultRun"), animProperties.runByDefault);
		
		StateMethod = State_Move;
	}
	
	void State_Move()
	{
		// Each arrival may play a shout: with shoutRandomChance 0.2 about one arrival in five
		// does, unless audio is already playing.
		if(_movementScript.ReachedDestination)
		{
			//check random chance to play a sound...
			if(Random.value < shoutRandomChance && !audio.isPlaying)
			{
				audio.clip = (shouts[Random.Range(0, shouts.Length)]);
				audio.Play();
			}
			
			// False means the route is finished: the enemy reached the target and despawns; it is
			// counted, and a respawn is requested only when AddEnemiesReachedTarget returns true.
			if(!spawner.waypointPath.SetNextWaypoint())
			{
				//Enemy is done with his route...
				_animator.SetBool("Hit", false);
				
				_state = EnemyState.Dead;
				if(Level_Manager.Instance.AddEnemiesReachedTarget() == true)
				{
					ActiveSpawnEvent.RequestRespawn(this, spawnDelay);
				}
				gameObject.SetActiveRecursively(false);
			}
			else
			{
				_movementScript.SteerForTarget(spawner.MoveTarget);
				_waypointSet = true;
			}
		}
		else
		{
			_waypointSet = false;
		}
		
		// The hit check runs after movement handling, so a hit switches to Hit on the next frame.
		if(_isHit)
		{
			//Start Exit...
			ExitState_Move(EnterState_Hit);
		}
	}
	
	void ExitState_Move(StateHandle targetState)
	{
		StateMethod = targetState;
	}
	
	//Hit State
	void EnterState_Hit()
	{
		_state = EnemyState.Hit;
		
		StateMethod = State_Hit;
		
		// One index drives both the Animator parameter and the expected state hash, so State_Hit
		// waits on the same clip.
		int randHit = Random.Range(0, animProperties.hitAnims.Length);
		_currentHitAnimState = _hitAnimStates[randHit];
		
		_animator.SetInteger("HitAnimRandom", randHit);
		_animator.SetBool("Hit", true);
		
		_movementScript.StopAgent();
	}
	
	void State_Hit()
	{
		// Stays in Hit while layer 0 is in the chosen hit state; any other state ends Hit and
		// returns to Move.
		if(_animator.GetCurrentAnimatorStateInfo(0).nameHash == _currentHitAnimState)
		{
			return;
		}
		
		ExitState_Hit(EnterState_Move);
	}
	
	void ExitState_Hit(StateHandle targetState)
	{
		_animator.SetBool("Hit", false);
		_movementScript.ResumeAgent();
		
		StateMethod = targetState;
		// Hits arriving during Hit are cleared here, so they do not start another Hit.
		_isHit = false;
	}
	
	//Event Subscribers
	void Health_OnHit ()
	{
		_isHit = true;
	}
	
	void Health_OnDeath ()
	{
		_state = EnemyState.Dead;
		OnKilled();
	}
}
