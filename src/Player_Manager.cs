using UnityEngine;

public interface IWeapon {
	int BaseDamage { get; set; }
	
	int Efficiency { get; set; }
	int Accuracy { get; set; }
	
	bool IsMax { get; set; }
}

public class Player_Manager : MonoBehaviour {
	private static Player_Manager _instance;
	public IWeapon activeWeapon;
	public GameState gameState;
	
	public static Player_Manager Instance { get { return _instance; } }
	public int ShotsFired { get; set; }
	public int ShotsHit { get; set; }
	public int Headshots { get; set; }
	public int BestCombo { get; set; }
	public int EnemiesKilled { get; set; }
	
	void Awake () {
		_instance = this;
	}
	
	void Start () {
		if ( Level_Manager.Instance != null ) {
			Level_Manager.Instance.onMaxEnemiesReachedTarget += OnGameOver;
		}
		
		if ( Level_Manager.Instance != null ) {
			Level_Manager.Instance.onAllEnemiesKilled += OnWin;
		}
		
        if ( Level_Manager.Instance != null ) {
            Level_Manager.Instance.onLevelLoaded += ResetMedalValues;
        }

		ResetMedalValues();
	}
	
	void OnDestroy () {
		if ( Level_Manager.Instance != null ) {
            Level_Manager.Instance.onMaxEnemiesReachedTarget -= OnGameOver;
        }

        if ( Level_Manager.Instance != null ) {
            Level_Manager.Instance.onAllEnemiesKilled -= OnWin;
        }

        if ( Level_Manager.Instance != null ) {
            Level_Manager.Instance.onLevelLoaded -= ResetMedalValues;
        }
	}
	
	public bool CalculateEfficiency () {
		return ( ShotsFired <= ShotsHit ) ? true : false;
	}
	
	public bool CalculateAccuracy () {
		return ( Headshots >= Instance.EnemiesKilled ) ? true : false;
	}

    public void ResetMedalValues() {
        ShotsFired = 0;
        ShotsHit = 0;
        Headshots = 0;
        BestCombo = 0;
        EnemiesKilled = 0;
    }

    public void OnGameOver() {
        gameState = GameState.GameOver;
    }

    public void OnWin() {
        gameState = GameState.Win;
    }
}
