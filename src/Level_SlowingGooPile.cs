/*
 * Slows enemies already within radius when the pile spawns, and enemies that later enter its
 * trigger, by dividing their move speed by speedMod; each one is queued. After lifeTime,
 * DestroyPile restores their speed, plays the "off" iTween event and destroys the pile after
 * fadeTime. If the round ends first, the pile is destroyed at once without restoring speeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level_SlowingGooPile : MonoBehaviour {

	public float 				lifeTime = 20;
	public float				speedMod = 2;
	public LayerMask 			enemyLayers;
	public float				fadeTime = 1;
	public float				radius = 2;
	/// <summary>
	/// The same enemy can be queued twice: once from the overlap check and again from
	/// OnTriggerEnter.
	/// </summary>
	private Queue<Enemy_Movement>	_affectedEnemies;
	
	// Use this for initialization
	void Start () {
		Invoke("DestroyPile", lifeTime);
		
		Level_Manager.Instance.onAllEnemiesKilled += DestroyPileImmidiate;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += DestroyPileImmidiate;

		_affectedEnemies = new Queue<Enemy_Movement>();
		
		Collider[] targets = Physics.OverlapSphere(transform.position, radius, enemyLayers);	
		for(int i = 0; i < targets.Length; i++)
		{	
			foreach(Enemy_Health healthScript in Enemy_Manager.Instance.healthScripts)
			{
				
				if(targets[i] == healthScript.bodyCollider[0])
				{
					// For example, moveSpeed 4 with speedMod 2 calls SetSpeed(2).
					healthScript.Controller.MovementScript.SetSpeed(healthScript.Controller.MovementScript.moveSpeed / speedMod);
					_affectedEnemies.Enqueue(healthScript.Controller.MovementScript);
				}
			}
		}
	}
	
	void OnDestroy()
	{
		// Unsubscribes so the manager's events do not reach a destroyed pile.
		Level_Manager.Instance.onAllEnemiesKilled -= DestroyPileImmidiate;
		Level_Manager.Instance.onMaxEnemiesReachedTarget -= DestroyPileImmidiate;
	}
	
	void OnTriggerEnter(Collider hit) {
		if(hit.CompareTag("Enemy"))
		{
			foreach(Enemy_Health healthScript in Enemy_Manager.Instance.healthScripts)
			{
				if(hit == healthScript.bodyCollider[0])
				{
					healthScript.Controller.MovementScript.SetSpeed(healthScript.Controller.MovementScript.moveSpeed / speedMod);
					_affectedEnemies.Enqueue(healthScript.Controller.MovementScript);
				}	
			}
		}
	}
	
	private void DestroyPile()
	{
		while(_affectedEnemies.Count > 0)
		{
			Enemy_Movement movementScript = _affectedEnemies.Dequeue();
			// Speed is restored by passing moveSpeed back to SetSpeed.
			movementScript.SetSpeed(movementScript.moveSpeed);
		}
		
		_affectedEnemies.Clear();
		iTweenEvent.GetEvent(gameObject, "off").Play();
		Destroy(gameObject, fadeTime);
	}
	
	
	private void DestroyPileImmidiate()
	{
		_affectedEnemies.Clear();
		// Cancels the pending timed DestroyPile so it cannot run after this immediate destroy.
		if(IsInvoking("DestroyPile"))
			CancelInvoke("DestroyPile");
		Destroy(gameObject);
	}
}
