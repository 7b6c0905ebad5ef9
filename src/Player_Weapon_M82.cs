/*
 * Fires a pool of reused projectiles from a muzzle that Update turns, every frame, toward whatever
 * the main camera's centre ray hits. Start turns the fire rate into a cooldown and builds the
 * pool. It also writes its field-of-view values to Player_Camera, moves a new scope under
 * HUD_Scope, and registers itself with Player_Manager and Player_Recoil. InstantiateProjectiles
 * unparents the shared tracer and particle systems and gives each projectile references to them.
 * Fire takes the next pool slot, launches it, counts the shot, plays the sound, starts recoil and
 * restarts the cooldown.
 */
using UnityEngine;

public class Player_Weapon_M82 : MonoBehaviour, IWeapon {
	public Transform muzzleTransform = null;
	public GameObject projectilePrefab = null;
	public Player_Weapon_Tracer tracer = null;
	public ParticleSystem[] enemyHitParticles = null;
	public ParticleSystem[] enemyHeadHitParticles = null;
	public MaterialHitParticles[] hitParticles = null;
	public GameObject scopePrefab = null;
	
	public AudioClip fireSound = null;
	
	/// <summary>
	/// Pool size: once every projectile has been fired, the oldest one is reused.
	/// </summary>
	public int projectileCount = 3;
	
	public Vector2 recoil = Vector2.zero;
	public Vector2 recoilRandom = Vector2.zero;
	
	public float defaultFOV = 15f;
	public float zoomFOV = 3f;
	public float zoomTime = 0.3f;
	/// <summary>
	/// Shots per minute: Start turns 60 into 1 s between shots and 120 into 0.5 s.
	/// </summary>
	public float fireRate = 60f;
	public float recoilTime = 0.2f;
	public float recoilEaseTime = 0.8f;
	
	private Player_Projectile_M82[] _projectiles = null;
	
	private float _rateOfFire = 0f;
	private float _fireRateTimer = 0f;
	
	private int _availableProjectile = 0;
	
	private Vector2 _actualRecoil = Vector2.zero;
	
	public int BaseDamage { get; set; }
	public int Efficiency { get; set; }
	public int Accuracy { get; set; }
	public bool IsMax { get; set; }
	
	void Start () {
		// A fireRate of 0 gives an infinite cooldown, so only the first shot fires.
		_rateOfFire = 60f / fireRate;
		_availableProjectile = 0;
		_fireRateTimer = 0f;
		
		InstantiateProjectiles();
		Player_Camera.Instance.defaultFOV = defaultFOV;
		Player_Camera.Instance.zoomFOV = zoomFOV;
		Player_Camera.Instance.zoomTime = zoomTime;
		GameObject scope = Instantiate(scopePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		scope.transform.parent = HUD_Scope.Instance.transform;
		HUD_Scope.Instance.SetScope(scope);
		Player_Manager.Instance.activeWeapon = this;
		Player_Recoil.Instance.Init(transform);
	}
	
	void Update() {
		
		if(_fireRateTimer > 0f) {
			_fireRateTimer -= Time.deltaTime;
		}
		
		RaycastHit hit;
		// If the ray hits nothing, the muzzle keeps its last direction.
		if(Physics.Raycast(new Ray(Camera.main.transform.position, Camera.main.transform.forward), out hit)) {
			muzzleTransform.LookAt(hit.point);
		}
		
	}
	
	void InstantiateProjectiles() {
		// Unparented so these effects stop moving with the weapon.
		tracer.transform.parent = null;
		foreach(ParticleSystem p in enemyHitParticles) {
			p.transform.parent = null;
		}
		foreach(ParticleSystem p in enemyHeadHitParticles) {
			p.transform.parent = null;
		}
		foreach(MaterialHitParticles m in hitParticles) {
			m.particles.transform.parent = null;
		}
		_projectiles = new Player_Projectile_M82[projectileCount];
		for(int i = 0; i < projectileCount; i++) {
			GameObject p = Instantiate(projectilePrefab, Vector3.zero, Quaternion.identity) as GameObject;
			_projectiles[i] = p.GetComponent<Player_Projectile_M82>();
		}
		foreach(Player_Projectile_M82 pro in _projectiles) {
			pro.transform.parent = null;
			pro.tracer = tracer;
			pro.enemyHitParticles = enemyHitParticles;
			pro.enemyHeadHitParticles = enemyHeadHitParticles;
			pro.hitParticles = hitParticles;
			// Pool members stay inactive until Fire activates one.
			pro.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void Fire() {
		if(_fireRateTimer <= 0f) {
			Player_Projectile_M82 currentProjectile;
			
			// Round-robin: with 3 projectiles the slots go 0, 1, 2, 0, 1 and so on.
			if(_availableProjectile < _projectiles.Length) {
				currentProjectile = _projectiles[_availableProjectile];
				_availableProjectile++;
			} else {
				_availableProjectile = 0;
				currentProjectile = _projectiles[_availableProjectile];
				_availableProjectile++;
			}
			
			// Placed and rotated before activation, so the projectile is already at the muzzle
			// pose when it is activated and launched.
			currentProjectile.transform.position = muzzleTransform.position;
			currentProjectile.transform.rotation = muzzleTransform.rotation;
			currentProjectile.gameObject.SetActiveRecursively(true);
			
			currentProjectile.OnFire();
			
			Player_Manager.Instance.ShotsFired++;
			
			if(audio) {
				audio.PlayOneShot(fireSound);
			}
			
			// Adds a random offset within plus or minus recoilRandom on each axis. For example,
			// recoil (0, 1.5) with recoilRandom (0, 0.3) gives y between 1.2 and 1.8.
			_actualRecoil = recoil + new Vector2(Random.Range(-recoilRandom.x, recoilRandom.x), Random.Range(-recoilRandom.y, recoilRandom.y));
			Player_Recoil.Instance.StartRecoil(_actualRecoil, recoilTime, recoilEaseTime);
			
			// Calls made during the cooldown do nothing, and no shot is queued.
			_fireRateTimer = _rateOfFire;
		}
	}
}
