/*
 * Moves a reusable rigidbody projectile from the moment OnFire launches it until DestroyProjectile
 * deactivates it. Each Update checks the path from the previous to the current position with a
 * linecast and sends any hit to CheckHit. Enemy-tagged colliders are resolved against Enemy_Health
 * scripts for body or head damage, and other colliders trigger effects for their physics material.
 * FixedUpdate slows and lowers the shot after startDropDistance and ends it once forward speed
 * drops below 5.
 */
using UnityEngine;

public class Player_Projectile_M40 : MonoBehaviour, IProjectile {
	public Player_Weapon_Tracer tracer = null;
	public ParticleSystem[] enemyHitParticles = null;
	public ParticleSystem[] enemyHeadHitParticles = null;
	public MaterialHitParticles[] hitParticles = null;
	
	public LayerMask obstacleLayers;
	public LayerMask enemyLayers;
	
	public float speed = 25f;
	public float lifetime = 1f;
	public float setVisibleDistance = 12f;
	public float startDropDistance = 10f;
	public float speedDrop = 1f;
	public float verticalDrop = 1f;
	
	public int baseDamage = 80;
	
	public string enemyColliderTag = "Enemy";
	
	private Vector3 _lastPosition = Vector3.zero;
	private Vector3 _startPosition = Vector3.zero;
	private Vector3 _startScale = Vector3.zero;
	
	private float _distanceFromStart = 0f;
	private float _speedDropTimer = 0f;
	
	/// <summary>
	/// Filled by the per-frame linecast; enemy particles and HitPoint use its point.
	/// </summary>
	private RaycastHit _hit;
	
	void Awake() {
		_startScale = transform.localScale;
		_lastPosition = transform.position;
	}
	
	void Update () {
		if(gameObject.active) {
			// Recomputed every frame; FixedUpdate reads the value from the most recent Update to
			// decide when the drop begins.
			_distanceFromStart = Vector3.Distance(_startPosition, transform.position);
			if(_distanceFromStart > setVisibleDistance) {
				renderer.enabled = true;
			}
			tracer.SetTarget(transform);
			// Checking the whole segment travelled since the last frame finds thin colliders that
			// a fast projectile would otherwise skip over.
			if(Physics.Linecast(_lastPosition, transform.position, out _hit, enemyLayers|obstacleLayers)) {
				CheckHit(_hit.collider);
			}
			_lastPosition = transform.position;
		}
	}
	
	void FixedUpdate() {
		if(gameObject.active) {
			
			if(_distanceFromStart > startDropDistance) {
				
				// The 0.1 s gate limits how often force is added; the downward term grows as
				// forward speed falls, e.g. at speed 25 with 10 remaining it is 1 - 10/25 = 0.6 of
				// verticalDrop, and at full speed it is zero.
				if(_speedDropTimer >= 0.1f) {
					rigidbody.AddForce((-transform.forward * speedDrop) + ((-transform.up * verticalDrop) * (1f - (Mathf.Abs(Vector3.Dot(rigidbody.velocity, transform.forward)) / speed))));
					_speedDropTimer = 0f;
				}
				
				_speedDropTimer += Time.deltaTime;
				
			}
			
			// Forward speed under 5 ends the shot before its lifetime runs out.
			if(Mathf.Abs(Vector3.Dot(rigidbody.velocity, transform.forward)) < 5f) {
				DestroyProjectile();
			}
		}
	}
	
	/// <summary>
	/// For surfaces, each hitParticles entry with a matching sharedMaterial is moved to the hit
	/// point and turned toward the camera; with no match the shot still ends.
	/// </summary>
	void CheckHit(Collider other) {
		if(other.CompareTag(enemyColliderTag)) {
			CheckHitEnemies(_hit.collider);
		} else {
			foreach(MaterialHitParticles hit in hitParticles) {
				if(other.sharedMaterial == hit.mat) {
					hit.particles.transform.LookAt(Player_Camera.Instance.transform);
					hit.particles.transform.position = _hit.point;
					hit.particles.Play();
					Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(hit.audioType);
				}
			}
			DestroyProjectile();
		}
	}
	
	/// <summary>
	/// Velocity and the start point come from the transform as it is now, so position and rotation
	/// must already be set; _lastPosition starts at the muzzle to keep the first sweep short.
	/// </summary>
	public void OnFire() {
		tracer.StartDrawTracer(transform.position);
		rigidbody.velocity = transform.forward * speed;
		Invoke("DestroyProjectile", lifetime);
		_startPosition = transform.position;
		_lastPosition = _startPosition;
		renderer.enabled = false;
		_speedDropTimer = 0f;
		_distanceFromStart = 0f;
	}
	
	/// <summary>
	/// The lifetime invoke is cancelled so it cannot fire on a later reuse of this object.
	/// </summary>
	void DestroyProjectile() {
		if(IsInvoking("DestroyProjectile")) {
			CancelInvoke("DestroyProjectile");
		}
		tracer.StartFade();
		gameObject.SetActiveRecursively(false);
	}
	
	void OnDrawGizmos() {
		if(renderer.enabled) {
			Gizmos.DrawWireSphere(transform.position, 3f);
		}
	}
	
	/// <summary>
	/// The first Enemy_Health that claims the collider as head or body decides the effects and
	/// receives SetHit with the base damage and the travelled distance.
	/// </summary>
	void CheckHitEnemies(Collider other) {
		foreach(Enemy_Health healthScript in Enemy_Manager.Instance.healthScripts) {
			if(healthScript.BodyColliderHit(other) || (other == healthScript.headCollider)) {
				if(other == healthScript.headCollider) {
					foreach(ParticleSystem p in enemyHeadHitParticles) {
						p.transform.position = _hit.point;
						p.Play();
					}
					Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(Audio_HitSurfaceType.EnemyHead);
				} else {
					foreach(ParticleSystem p in enemyHitParticles) {
						p.transform.position = _hit.point;
						p.Play();
					}
					Player_Weapon_SoundEffects.Instance.PlayHitSurfaceClip(Audio_HitSurfaceType.Enemy);
				}
				healthScript.SetHit(this, baseDamage, other, _distanceFromStart);
				DestroyProjectile();
			}
		}
	}
	
	#region Properties
	
	public Vector3 HitPoint {
		get {
			return _hit.point;
		}
	}
	
	/// <summary>
	/// Normalized velocity; it updates as the drop forces change the path.
	/// </summary>
	public Vector3 Direction {
		get {
			return rigidbody.velocity.normalized;
		}
	}
	
	#endregion
}
