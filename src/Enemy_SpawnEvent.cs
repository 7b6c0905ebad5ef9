/*
 * One wave of a level: its enemies, the spawners they share, the star scores and how many enemies
 * may reach the target before the game is over. Each respawn takes a random free spawner.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy_SpawnEvent : MonoBehaviour
{
	public Enemy_Controller[] enemies;
	public Enemy_Spawner[] spawners;
	public int maxEnemiesReachedTarget = 5;
	public int[] starsScores;
	
	public void OnLevelLoaded()
	{
		foreach(Enemy_Controller enemy in enemies)
		{
			enemy.ActiveSpawnEvent = this;
			enemy.OnLevelLoaded();
		}
	}
	
	public void OnGameOver()
	{
		foreach(Enemy_Controller enemy in enemies)
		{
			enemy.OnGameOver();
		}
	}
	
	public void RequestRespawn(Enemy_Controller enemy, float delay)
	{
		if(enemy.spawner != null)
		{
			enemy.spawner.Occupied = false;
		}
		
		List<Enemy_Spawner> free = new List<Enemy_Spawner>();
		foreach(Enemy_Spawner spawner in spawners)
		{
			if(!spawner.Occupied)
			{
				free.Add(spawner);
			}
		}
		
		enemy.spawner = free[Random.Range(0, free.Count)];
		enemy.spawner.Occupied = true;
		enemy.SpawnAfterDelay(delay);
	}
}
