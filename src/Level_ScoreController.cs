/*
 * Adds up the maximum score for enemies entering this trigger: each one's headshotScore times
 * (current combo + 2). The total resets at start and whenever a round ends.
 */
using UnityEngine;

public class Level_ScoreController : MonoBehaviour {

	private int _curMaxScore	=	0;
	
	public int	CurMaxScore
	{
		get
		{
			return _curMaxScore;
		}
	}
	
	void Start () {
		ResetMaxScore();
		
		Level_Manager.Instance.onAllEnemiesKilled += ResetMaxScore;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetMaxScore;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Enemy"))
		{
			foreach(Enemy_Health healthScript in Enemy_Manager.Instance.healthScripts)
			{
				// Enemies are matched only by their first body collider. For example,
				// headshotScore 10 at combo 1 adds 30.
				if(healthScript.bodyCollider[0] == other)
				{
					_curMaxScore += healthScript.headshotScore * (Player_ComboController.Instance.CurCombo + 2);
				}	
			}
		}
	}
	
	void ResetMaxScore()
	{
		_curMaxScore = 0;
	}
}
