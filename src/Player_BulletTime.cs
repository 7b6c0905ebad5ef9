/*
 * Keeps a bullet-time meter and fades Time.timeScale toward timeScaleAmount, or back to 1, after
 * EnterBulletTime or ExitBulletTime is called. Each frame it drains the meter while fully in
 * bullet time and otherwise refills it at timeGainSpeed, showing the level on the HUD icon. An
 * empty meter makes the camera toggle its zoom.
 */
using UnityEngine;

public class Player_BulletTime : MonoBehaviour {
	private static Player_BulletTime _instance;
	public HUD_BulletTime hudIcon;
	public float timeScaleAmount = 0.3f;
	public float maxTime = 5.0f;
	public float timeOnStart = 2.5f;
	public float timeGainSpeed = 0.1f;
	
	private float _curTime;
	private float _fadeTime;
	private float _fadeTimer;
	private bool _inBulletTime;
	
	public bool InBulletTime { get { return _inBulletTime; } }
	private bool _entering;
	private bool _exiting;
	
	public static Player_BulletTime Instance { get { return _instance; } }
	
	void Awake () {
		_instance = this;
	    if ( !hudIcon ) {
			hudIcon = ( FindObjectOfType ( typeof( HUD_BulletTime ) ) ) as HUD_BulletTime;
		}
	}
	
	void Start () {
		_curTime = timeOnStart;
		_fadeTimer = 0.0f;
		_inBulletTime = false;
	}
	
	void Update () {
		// if entering, fade to bullet time
		if ( _entering ) {
			// t = 1 - timer/fadeTime rises from 0 to 1; with fadeTime 0.3 and 0.15 left, t is 0.5,
			// and each frame lerps from the current scale.
			Time.timeScale = Mathf.Lerp ( Time.timeScale, timeScaleAmount, 1 - _fadeTimer / _fadeTime );
			
			if ( _fadeTimer < 0.0f ) {
				_entering = false;
				_inBulletTime = true;
				
				Time.timeScale = timeScaleAmount;
			}
			
			_fadeTimer -= Time.deltaTime;
		}
		
		// if exiting, fade out of bullet time
		if ( _exiting ) {
			Time.timeScale = Mathf.Lerp ( Time.timeScale, 1, 1 - _fadeTimer / _fadeTime );
			
			if ( _fadeTimer < 0.0f )
			{
				_exiting = false;
				_inBulletTime = false;
				
				Time.timeScale = 1;
			}
			
			_fadeTimer -= Time.deltaTime;
		}
		
		// if in bullet time, remove bullet time constantly
		if ( _inBulletTime && !_exiting ) {
			RemoveBulletTime ( Time.deltaTime );
		}
		else {
			// otherwise add some time constantly
			AddBulletTime ( Time.deltaTime * timeGainSpeed );
		}
	}
	
	public void EnterBulletTime ( float fadeTime ) {
		_fadeTimer = fadeTime;
		_fadeTime = fadeTime;
		_entering = true;
	}
	
	public void ExitBulletTime ( float fadeTime ) {
		_fadeTimer = fadeTime;
		_fadeTime = fadeTime;
		_exiting = true;
	}
	
	public void AddBulletTime ( float amount ) {
		// if there is time left to add, add it
		if ( _curTime < maxTime - amount ) {
			_curTime += amount;
		}
		
		hudIcon.SetProgress( _curTime / maxTime );
		
		if ( _curTime > maxTime ) {
			_curTime = maxTime;
		}
	}
	
	public void RemoveBulletTime ( float amount ) {
		// if there is time left, take of the amount
		if ( _curTime >= 0.0f ) {
			_curTime -= amount;
		}
		
		hudIcon.SetProgress( _curTime / maxTime );
		
		// Clamps to 0 and toggles the zoom; the camera ignores the call while a zoom is already
		// running.
		if ( _curTime < 0.0f ) {
			Player_Camera.Instance.ChangeFOV ();
			_curTime = 0.0f;
		}
	}
}
