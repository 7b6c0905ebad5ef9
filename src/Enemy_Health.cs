/*
 * Keeps an enemy's health and the score its last hit is worth. Projectiles report hits through
 * SetHit: a head hit scores headshotScore and adds headshotModifier times the damage. Hits and
 * kills are counted for the player's medals, a kill adds its score times the combo. onHit,
 * onDeath and onRespawn drive the controller and the headgear.
 */
using UnityEngine;

public class Enemy_Health : MonoBehaviour
{
	public delegate void EventHandler();
	public event EventHandler onHit;
	public event EventHandler onDeath;
	public event EventHandler onRespawn;
	
	public int maxHealth = 100;
	public int bodyScore = 50;
	public int headshotScore = 100;
	public float headshotModifier = 1f;
	public Collider[] bodyCollider;
	public Collider headCollider;
	
	private int _curHealth;
	private int _curScore;
	private IProjectile _hitProjectile;
	private Enemy_Controller _controller;
	
	public int CurHealth
	{
		get { return _curHealth; }
	}
	
	public int CurScore
	{
		get { return _curScore; }
	}
	
	public IProjectile HitProjectile
	{
		get { return _hitProjectile; }
	}
	
	public Enemy_Controller Controller
	{
		get { return _controller; }
	}
	
	void Awake()
	{
		_controller = GetComponent<Enemy_Controller>();
	}
	
	public bool BodyColliderHit(Collider hitCollider)
	{
		foreach(Collider body in bodyCollider)
		{
			if(body == hitCollider)
			{
				return true;
			}
		}
		return false;
	}
	
	public void Respawn()
	{
		_curHealth = maxHealth;
		_hitProjectile = null;
		
		if(onRespawn != null)
		{
			onRespawn();
		}
	}
	
	public void SetHit(IProjectile projectile, int damage, Collider hitCollider, float distance)
	{
		// A dead enemy takes no more hits, so a kill is counted once.
		if(_curHealth <= 0)
		{
			return;
		}
		
		_hitProjectile = projectile;
		Player_Manager.Instance.ShotsHit++;
		
		bool headshot = hitCollider == headCollider;
		if(headshot)
		{
			// E.g. 80 damage with modifier 1 deals 160; the headgear sets 0 while worn.
			_curScore = headshotScore;
			damage += (int)(damage * headshotModifier);
			HUD_HeadshotHitmarker.Instance.ShowHitmarker(projectile.HitPoint);
		}
		else
		{
			_curScore = bodyScore;
		}
		
		_curHealth -= damage;
		
		if(onHit != null)
		{
			onHit();
		}
		
		if(_curHealth <= 0)
		{
			Player_Manager.Instance.EnemiesKilled++;
			if(headshot)
			{
				Player_Manager.Instance.Headshots++;
			}
			
			Level_Manager.Instance.AddScore(_curScore * Player_ComboController.Instance.CurCombo);
			Player_ComboController.Instance.AddCombo(1);
			
			if(onDeath != null)
			{
				onDeath();
			}
			
			//body is gone until the respawn...
			gameObject.SetActiveRecursively(false);
		}
	}
}
