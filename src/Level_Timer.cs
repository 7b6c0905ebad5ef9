/*
 * Counts down from levelTime only while the game state is Play, pushes the remaining time to the
 * HUD each frame, and calls TimeOver at zero. It resets on level load and at either round end;
 * Level_MusicPlayer reads Timer.
 */
using UnityEngine;

public class Level_Timer : MonoBehaviour {

	private static Level_Timer 	_instance;
	
	public HUD_Timer 			timerGUI;
	
	private float 				_timer;
	public float 				levelTime = 120;
	
	public static Level_Timer	Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public float Timer
	{
		get
		{
			return _timer;
		}
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	void Start () {
		ResetTimer();
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetTimer;
		Level_Manager.Instance.onAllEnemiesKilled += ResetTimer;
		Level_Manager.Instance.onLevelLoaded += ResetTimer;
	}

	void Update () {
		if(Player_Manager.Instance.gameState != GameState.Play)
			return;
		
		_timer -= Time.deltaTime;
		
		timerGUI.SetTimer(_timer);
		
		// This fires only once because TimeOver raises onAllEnemiesKilled, which calls ResetTimer
		// back to levelTime.
		if(_timer <= 0)
		{
			Level_Manager.Instance.TimeOver();
		}
		
	}
	
	public void ResetTimer()
	{
		_timer = levelTime;
	}
}
