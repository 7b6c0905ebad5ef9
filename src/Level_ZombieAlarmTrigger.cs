/*
 * Raises an alarm while enemies are inside this trigger. It records each entering enemy, plays the
 * looping sound and shows the warning GUI. A coroutine checks every half second and removes
 * enemies whose health is at or below zero. When none are left, it stops the sound and hides the
 * warning. The pause menu hides and restores the alarm, and round events clear it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level_ZombieAlarmTrigger : MonoBehaviour {

	public GameObject 	warningGUIAnchor;
	public GUI_Pause_Menu 	pauseMenu;
	
	private List<Enemy_Health> _enemies;
	/// <summary>
	/// Dead enemies are collected here and removed after the foreach, because removing from
	/// _enemies while iterating it would throw.
	/// </summary>
	private Queue<Enemy_Health> _deadEnemies;

	private bool 	_active = false;
	
	// Use this for initialization
	void Start () {
		_enemies = new List<Enemy_Health>();
		_deadEnemies = new Queue<Enemy_Health>();
		Level_Manager.Instance.onAllEnemiesKilled +=ResetValues;
		Level_Manager.Instance.onMaxEnemiesReachedTarget +=ResetValues;
		Level_Manager.Instance.onLevelLoaded +=ResetValues;
		
		pauseMenu.onShowMenu += DisableTexture;
		pauseMenu.onHideMenu += EnableTexture;
		
		warningGUIAnchor.SetActive(false);
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.CompareTag("Enemy"))
		{
			foreach(Enemy_Health healthScript in Enemy_Manager.Instance.healthScripts)
			{	
				if(healthScript.bodyCollider[0] == other)
				{
					_enemies.Add(healthScript);
	
					if(!audio.isPlaying)
						audio.Play();
					
					// StartCoroutine runs CheckEnemies up to its first yield at once, so _active
					// is already true for later entries.
					if(!_active)
					{
						StartCoroutine(CheckEnemies());
					}
				}
			}
			
		}
	}
	
	IEnumerator CheckEnemies()
	{
		_active = true;
		warningGUIAnchor.SetActive(true);
		while(_active)
		{
			foreach(Enemy_Health enemy in _enemies)
			{
				if(enemy.CurHealth <= 0)
				{
					_deadEnemies.Enqueue(enemy);
				}	
			}
			
			while(_deadEnemies.Count > 0)
			{
				_enemies.Remove(_deadEnemies.Dequeue());
			}
			
			// Only deaths empty the list; enemies that leave the trigger alive stay counted.
			if(_enemies.Count <= 0)
			{
				audio.Stop();
				warningGUIAnchor.SetActive(false);
				_active = false;
			}
				
			
			yield return new WaitForSeconds(.5f);
		}
				
	}
	
	void ResetValues()
	{
		// Stops the polling coroutine before clearing its lists.
		StopAllCoroutines();
		
		warningGUIAnchor.SetActive(false);
		
		_enemies.Clear();
		_deadEnemies.Clear();
		audio.Stop();
		_active = false;
	}
	
	void DisableTexture()
	{		
		warningGUIAnchor.SetActive(false);
		audio.Stop();
	}
	
	void EnableTexture()
	{
		// The alarm resumes after pause only if it was active.
		if(_active)
		{
			warningGUIAnchor.SetActive(true);
			audio.Play();
		}
	}
}
