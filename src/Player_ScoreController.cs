/*
 * Accumulates a maximum score: each enemy collider entering this trigger that is the first body
 * collider of an Enemy_Health adds that enemy's headshotScore times the current combo, and the
 * total resets when the level ends either way.
 */
using UnityEngine;

public class Player_ScoreController : MonoBehaviour {
	private int _curMaxScore;
	
	public int CurMaxScore { get { return _curMaxScore; } }
	
	void Start () {
		ResetMaxScore ();
		
		Level_Manager.Instance.onAllEnemiesKilled += ResetMaxScore;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetMaxScore;
	}
	
	void OnTriggerEnter ( Collider other ) {
		if ( other.CompareTag ( "Enemy" ) ) {
			foreach ( Enemy_Health item in Enemy_Manager.Instance.healthScripts ) {
				if ( item.bodyCollider[0] == other ) {
					// For example, a headshotScore of 100 at combo 3 adds 300.
					_curMaxScore += item.headshotScore * Player_ComboController.Instance.CurCombo;
				}
			}
		}
	}
	
	private void ResetMaxScore () {
		_curMaxScore = 0;
	}
}
