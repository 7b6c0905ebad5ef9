/*
 * IWeapon is the contract a weapon exposes to the player. Player_Manager keeps the game state and
 * per-level shot, headshot, kill and best-combo counts, all with public setters. In Awake it turns
 * on only the weapon object matching the equipped ID. In Start, when a Level_Manager exists, it
 * subscribes to level events that set GameOver or Win and that zero the counts on level load, and
 * OnDestroy removes those handlers.
 */
using UnityEngine;

public interface IWeapon {
	int BaseDamage { get; set; }
	
	int Efficiency { get; set; }
	int Accuracy { get; set; }
	
	bool IsMax { get; set; }
	
	void Fire();
}

public class Player_Manager : MonoBehaviour {
	private static Player_Manager _instance;
	public IWeapon activeWeapon;
	public GameState gameState;
	public GameObject[] weapons;
	
	public static Player_Manager Instance { get { return _instance; } }
	public int ShotsFired { get; set; }
	public int ShotsHit { get; set; }
	public int Headshots { get; set; }
	public int BestCombo { get; set; }
	public int EnemiesKilled { get; set; }
	
	void Awake () {
		_instance = this;
		// Only the weapon equipped in the shop is on; its Start makes it the active weapon.
		for ( int i = 0; i < weapons.Length; i++ ) {
			weapons[i].SetActive ( i == PlayerPrefs.GetInt ( "equiped_weapon_id" ) );
		}
	}
	
	void Start () {
		// Each subscription is skipped when no Level_Manager exists, so a scene without one does
		// not throw here.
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
		// True only when every shot hit; with no shots fired, 0 <= 0 also gives true.
		return ( ShotsFired <= ShotsHit ) ? true : false;
	}
	
	public bool CalculateAccuracy () {
		// True when headshots are at least the kill count, so zero kills also gives true.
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
