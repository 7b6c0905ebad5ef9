/*
 * Tracks the state of one level round: which enemy spawn event is active and unlocked, how many
 * enemies were killed or reached the target, and the score. It raises C# events that the timer,
 * music, alarm and goo components subscribe to. OnLoadLevel resets the counters and pauses play,
 * then after startEventDelay StartSpawnEvent switches to Play. A round ends either when
 * AddEnemiesReachedTarget hits the event's limit, which shows the game-over menu, or when TimeOver
 * runs, which adds the bonus, stores the high score and shows the win menu after a delay. Instance
 * is assigned in Awake, so other scripts must read it from Start or later.
 */
using UnityEngine;

public class Level_Manager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if more than one manager exists, the last one to wake wins.
	/// </summary>
	private static Level_Manager 	_instance;
	
	public Enemy_SpawnEvent[] 		enemySpawnEvents;
	public GUI_Ingame 				inGameGUI;
	public GUI_GameOver_Menu 		gameOverMenu;
	public GUI_Win_Menu				winMenu;
	public Enemy_SpawnEvent 		activeSpawnEvent;
	
	private int 					_enemiesReachedTarget;
	private int 					_enemiesKilled;
	private int 					_activeSpawnEventID;
	private int 					_unlockedSpawnEventID;
	private int 					_score;
	private int 					_bonusScore;
	
	public 	float					startEventDelay = 2;	
	public float 					winMenuDelay = 2;
	
	public delegate void EventHandler();	//	Delegate for the Event:
    public event EventHandler onEnemyReachedTarget;
	public event EventHandler onMaxEnemiesReachedTarget;
	public event EventHandler onEnemyKilled;
	public event EventHandler onAllEnemiesKilled;
	public event EventHandler onScoreAdded;
	public event EventHandler onLevelLoaded;
	
	public static Level_Manager	Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public int					EnemiesReachedTarget
	{
		get
		{
			return _enemiesReachedTarget;
		}
	}
	
	public int					ActiveSpawnEventID
	{
		get
		{
			return _activeSpawnEventID;
		}
	}
	
	public int					UnlockedSpawnEventID
	{
		get
		{
			return _unlockedSpawnEventID;
		}
		set
		{
			// Only moves forward and only within the array: with 5 events and 1 unlocked, setting
			// 3 works, while 0, 1 or 5 are ignored.
			if(value < enemySpawnEvents.Length && value > _unlockedSpawnEventID)
			{
				_unlockedSpawnEventID = value;
			}
		}
	}
	
	public int					EnemiesKilled
	{
		get
		{
			return _enemiesKilled;
		}
	}
	
	public int					Score
	{
		get
		{
			return _score;
		}
	}
	
	public int					BonusScore
	{
		get
		{
			return _bonusScore;
		}
	}
	
	public int					PreviousScore
	{
		get;
		set;
	}
	
	void Awake()
	{
		_instance = this;
		if(!gameOverMenu)
		{
			gameOverMenu = FindObjectOfType(typeof(GUI_GameOver_Menu)) as GUI_GameOver_Menu;
		}
		if(!winMenu)
		{
			winMenu = FindObjectOfType(typeof(GUI_Win_Menu)) as GUI_Win_Menu;
		}
		// Unlock progress is saved per scene index under the key "<index>_last_unlocked_event_id";
		// with no saved key, only event 0 counts as unlocked.
		if(PlayerPrefs.HasKey(Application.loadedLevel + "_last_unlocked_event_id"))
		{
			_unlockedSpawnEventID = PlayerPrefs.GetInt(Application.loadedLevel + "_last_unlocked_event_id");
		}
		else
		{
			_unlockedSpawnEventID = 0;
		}
	}
	
	void Start () {
	}
	
	public void OnLoadLevel()
	{
		Player_Manager.Instance.gameState = GameState.Pause;
		_enemiesReachedTarget = 0;
		_enemiesKilled = 0;
		HUD_LevelName.Instance.ShowGUI(ActiveSpawnEventID);
		inGameGUI.HideGUI(true);
		// Invoke only schedules the start, so the score reset below still happens at once.
		// AddScore(0) fires onScoreAdded so score displays refresh to zero.
		Invoke("StartSpawnEvent", startEventDelay);
		_score = 0;
		PreviousScore = 0;
		AddScore(0);
		OnLevelLoaded();
	}
	
	public void StartSpawnEvent()
	{
		Player_Manager.Instance.gameState = GameState.Play;
		HUD_LevelName.Instance.HideGUI();
		activeSpawnEvent.OnLevelLoaded();
		inGameGUI.OnLevelLoaded();
		inGameGUI.ShowGUI();
	}
	
	public bool AddEnemiesReachedTarget()
	{
		// The max-th arrival triggers game over without being counted. For example, with
		// maxEnemiesReachedTarget 3, calls one and two raise the counter to 2 and return true, and
		// call three fails 2 < 2 and ends the round.
		if(_enemiesReachedTarget < activeSpawnEvent.maxEnemiesReachedTarget - 1)
		{
			_enemiesReachedTarget++;
			OnEnemyReachedTarget();
			return true;
		}
		
		activeSpawnEvent.OnGameOver();
		_bonusScore = 0;
		OnMaxEnemiesReachedTarget();
		gameOverMenu.ShowMenu();
		return false;
	}
	
	public bool AddEnemiesKilled()
	{
		_enemiesKilled++;
		OnEnemyKilled();
		return true;
	}
	
	/// <summary>
	/// The bonus is added before CalculateStars and SetHighScore, so the stored score includes it.
	/// Raising onAllEnemiesKilled also resets Level_Timer, which stops it from calling TimeOver
	/// again.
	/// </summary>
	public void TimeOver()
	{
		OnAllEnemiesKilled();
		activeSpawnEvent.OnGameOver();
		AddScore(_bonusScore);
		CalculateStars();
		Helper_Score.SetHighScore(Application.loadedLevel, _activeSpawnEventID, _score);
		Invoke("ShowWinMenu", winMenuDelay);
	}
	
	void ShowWinMenu()
	{
		winMenu.ShowMenu();
	}
	
	/// <summary>
	/// Stops the event and raises the same reset event as a game over, but shows no menu.
	/// </summary>
	public void CancelActiveEvent()
	{
		activeSpawnEvent.OnGameOver();
		OnMaxEnemiesReachedTarget();
	}
	
	/// <summary>
	/// _activeSpawnEventID changes even when id is out of range; in that case activeSpawnEvent
	/// keeps the previous event. A higher id is also saved through winMenu.
	/// </summary>
	public void ChangeSpawnEvent(int id)
	{
		_activeSpawnEventID = id;
		if(id > _unlockedSpawnEventID)
		{
			_unlockedSpawnEventID = id;
			winMenu.SaveUnlockedEvent(_unlockedSpawnEventID);
		}
		
		if(id < enemySpawnEvents.Length)
			activeSpawnEvent = enemySpawnEvents[_activeSpawnEventID];
	}
	
	/// <summary>
	/// PreviousScore holds the total from before this addition.
	/// </summary>
	public void AddScore(int score)
	{
		PreviousScore = _score;
		_score += score;
		OnScoreAdded();
	}
	
	/// <summary>
	/// Returns the highest index whose threshold is met, plus one. For example, starsScores {100,
	/// 200, 300} with score 250 gives 2, and 0 if below 100.
	/// </summary>
	public int CalculateStars()
	{
		int result = 0;
		
		for(int i = 0; i < activeSpawnEvent.starsScores.Length; i++)
		{
			if(_score >= activeSpawnEvent.starsScores[i])
			{
				result = i + 1;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Same rule for any event; spawnEventID must be a valid index into enemySpawnEvents.
	/// </summary>
	public int CalculateStars(int spawnEventID, int score)
	{
		int result = 0;
		
		for(int i = 0; i < enemySpawnEvents[spawnEventID].starsScores.Length; i++)
		{
			if(score >= enemySpawnEvents[spawnEventID].starsScores[i])
			{
				result = i + 1;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Each raiser checks for null, so firing with no subscribers does nothing.
	/// </summary>
	private void OnEnemyReachedTarget() 
    {
        if (onEnemyReachedTarget != null) 
        {
            onEnemyReachedTarget();
        }
    }
	private void OnMaxEnemiesReachedTarget() 
    {
        if (onMaxEnemiesReachedTarget != null) 
        {
            onMaxEnemiesReachedTarget();
        }
    }
	
	private void OnEnemyKilled() 
    {
        if (onEnemyKilled != null) 
        {
            onEnemyKilled();
        }
    }
	
	private void OnAllEnemiesKilled() 
    {
        if (onAllEnemiesKilled != null) 
        {
            onAllEnemiesKilled();
        }
    }
	
	private void OnScoreAdded()
	{
		if (onScoreAdded != null) 
        {
            onScoreAdded();
        }
	}
	
	private void OnLevelLoaded()
	{
		if (onLevelLoaded != null) 
        {
            onLevelLoaded();
        }
	}
}
