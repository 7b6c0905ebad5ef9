/*
 * Plays startTheme looped when a level loads. Once Level_Timer drops below switchTime - 1, it lets
 * the current pass finish and switches to buildupTheme. After the round ends, it lets the current
 * clip finish and then plays endTheme once.
 */
using UnityEngine;

public class Level_MusicPlayer : MonoBehaviour {

	public AudioClip startTheme;
	public AudioClip buildupTheme;
	public AudioClip endTheme;
	
	public float switchTime = 36;
	
	private bool _setEnd = false;
	
	void Start()
	{
		Level_Manager.Instance.onLevelLoaded += StartPlayer;
		Level_Manager.Instance.onAllEnemiesKilled += EndPlayer;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += EndPlayer;
	}
	
	void StartPlayer()
	{
		audio.clip = startTheme;
		audio.loop = true;
		audio.Play();
		_setEnd = false;
	}
	
	void EndPlayer()
	{
		_setEnd = true;
	}
	
	void Update()
	{
		if(!_setEnd)
		{
			if(Level_Timer.Instance.Timer < switchTime - 1)
			{
				// Clearing loop every frame means the current clip ends naturally and buildupTheme
				// restarts each time it finishes.
				audio.loop = false;
				if(!audio.isPlaying)
				{
					audio.loop = true;
					audio.clip = buildupTheme;
					audio.Play();
				}
			}	
		}
		else
		{
			audio.loop = false;
			// Comparing against endTheme stops it from restarting; _setEnd stays true until the
			// next level load.
			if(!audio.isPlaying && audio.clip != endTheme)
			{
				audio.clip = endTheme;
				audio.Play();
			}
			
		}
		
		
	}
}
