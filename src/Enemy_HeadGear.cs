/*
 * Knocks the enemy's headgear off on its first headshot of each life by hiding the worn model and
 * throwing a physics copy from the impact point. While the headgear is on, it can zero the
 * health's headshot modifier, restoring it once the headgear falls. It listens to Enemy_Health
 * hit, respawn and death events. AddHat resets everything on each respawn.
 */
using UnityEngine;

public class Enemy_HeadGear : MonoBehaviour
{
	public GameObject modelHeadGear;
	public Transform headGearTransform;
	public Transform ragdollHeadGear;
	public Enemy_Health health;
	public AudioClip[] clips;
	
	public float force = 100f;
	public bool reduceHeadDamage = true;
	
	private Rigidbody _rigidbody;
	private Animator _animator;
	private float _headShotMod;
	private bool _hit;
	
	void Awake ()
	{
		_animator = GetComponent<Animator>();
		
		_rigidbody = headGearTransform.rigidbody;
		
		// Read before AddHat zeroes it in Start, so the original modifier can be restored when the
		// hat falls.
		_headShotMod = health.headshotModifier;
	}
	
	// Use this for initialization
	void Start ()
	{
		health.onHit += new Enemy_Health.EventHandler(RemoveHat);
		health.onRespawn += new Enemy_Health.EventHandler(AddHat);
		health.onDeath += new Enemy_Health.EventHandler(SetRagdollHeadGear);
		
		AddHat();
	}
	
	void DisableHeadGear()
	{
		headGearTransform.gameObject.SetActive(false);
	}
	
	void RemoveHat()
	{
		//in case of overlapping updates, only check when damage is actual headshot damage 
		if(health.CurScore != health.headshotScore)
		{
			return;
		}
		
		// Runs once per life; later headshots only set the animator flags.
		if(!_hit) //one time initialization...
		{
			_hit = true;
			
			//Fake Clip...
			headGearTransform.position = modelHeadGear.transform.position;
			headGearTransform.rotation = modelHeadGear.transform.rotation;
			
			//Add velocity...
			//Explose model by projectile's impact force
			if(health.HitProjectile != null)
			{
				// Blast radius 5 with upward modifier 2, centred on the projectile's hit point or
				// else on the hat itself.
				_rigidbody.AddExplosionForce(force, health.HitProjectile.HitPoint, 5f, 2f);
			}
			else
			{	
				_rigidbody.AddExplosionForce(force, headGearTransform.position, 5f, 2f);
			}
			
			health.headshotModifier = _headShotMod;
			
			modelHeadGear.SetActive(false);
			headGearTransform.gameObject.SetActive(true);
			
			audio.clip = clips[Random.Range(0, clips.Length)];
			audio.Play();
			
			// The flying hat is hidden one second after launch.
			Invoke("DisableHeadGear", 1f);
		}
		
		//in every case...
		_animator.SetBool("Headshot", true);
		_animator.SetBool("Hit", true);
	}
	
	void AddHat()
	{
		_hit = false;
		
		modelHeadGear.SetActive(true);
		headGearTransform.gameObject.SetActive(false);
		ragdollHeadGear.gameObject.SetActive(true);
		
		_animator.SetBool("Headshot", false);
		
		if(reduceHeadDamage)
		{
			// While worn, the headgear can make headshots deal no extra damage.
			health.headshotModifier = 0f;
		}
	}
	
	void SetRagdollHeadGear()
	{
		// The ragdoll headgear stays only if the hat was still on at death.
		if(!_hit)
		{
			return;
		}
		
		//only set if the headgear has been removed
		ragdollHeadGear.gameObject.SetActive(false);
	}
}
