/*
 * Counts the kill combo: AddCombo raises it and restarts a countdown, and Update resets it to 1
 * once comboReduceTime runs out. Every fifth step advances an 'excellent' text, clip and scale
 * tween, and the clip plays shortly afterwards; reaching 2 picks a random first-kill clip instead.
 * ResetCombo also runs on level load, when all enemies are killed and when max enemies reach the
 * target, and it records the best combo in Player_Manager.
 */
using UnityEngine;

public class Player_ComboController : MonoBehaviour {
	private static Player_ComboController _instance;
	public GameObject guiParent;
	public UILabel comboCounter;
	public UISlider comboSlider;
	public GUI_Ingame ingameGUI;
	public AudioSource excellentSoundSource;
	public UILabel excellentLabel;
	public string[] excellentTexts;
	public AudioClip[] excellentClips;
	public AudioClip[] firstKillClips;
	public TweenScale excellentScaleTween;
	
	private float _timer;
	public float comboReduceTime = 3.0f;
	public float excellentAudioDelay = 0.5f;
	public float excellentHideTime = 2.0f;
	
	private int _curCombo;
	private int _excellentCounter;
	private bool _excellentAudio;
	private int _bestCombo;
	
	public static Player_ComboController Instance { get { return _instance; } }
	public int CurCombo { get { return _curCombo; } }
	
	void Awake () {
		_instance = this;
	}
	
	void Start () {
		_bestCombo = 0;
		ResetCombo ();
		
		Level_Manager.Instance.onLevelLoaded += ResetCombo;
		Level_Manager.Instance.onAllEnemiesKilled += ResetCombo;
		Level_Manager.Instance.onMaxEnemiesReachedTarget += ResetCombo;
		ingameGUI.onEnableGUI += OnGUIEnable;
	}
	
	void Update () {
		// A combo of 1 is the reset state, so nothing counts down or shows until a second step.
		if ( _curCombo > 1 ) {
			// countdown reduction
			if ( _timer < 0.0f ) {
				ResetCombo ();
			}
			
			// The timer restarts at comboReduceTime on each add, so with 3 and a hide time of 2,
			// the label hides 2 seconds after the last add.
			if ( excellentLabel.enabled && _timer < comboReduceTime - excellentHideTime ) {
				excellentLabel.enabled = false;
			}
			
			// Likewise, the queued clip plays once, excellentAudioDelay after the add.
			if ( _timer < comboReduceTime - excellentAudioDelay && _excellentAudio ) {
				_excellentAudio = false;
				excellentSoundSource.Play ();
			}
			
			_timer -= Time.deltaTime;
			
			comboSlider.sliderValue = _timer / comboReduceTime;
		}
		
		
	}
	
	public void AddCombo ( int amount ) {
		guiParent.SetActive ( true );
		// reset timer
		_timer = comboReduceTime;
		// add to our combo
		_curCombo += amount;
		
		// cap combo to account for combo system
		if ( _curCombo > 99 )
			_curCombo = 99;
		
		if ( _curCombo < 1 )
			_curCombo = 1;
		
		// check if its a multiple of 5
		if ( _curCombo % 5 == 0 ) {
			if ( _excellentCounter < excellentTexts.Length - 1 ) {
				_excellentCounter ++;
			}
			
			excellentSoundSource.clip = excellentClips[_excellentCounter];
			excellentScaleTween.Reset();
			excellentScaleTween.enabled = true;
			excellentLabel.text = excellentTexts[_excellentCounter];
			excellentLabel.enabled = true;
			_excellentAudio = true;
		}
		
		if ( _curCombo == 2 ) {
			excellentSoundSource.clip = firstKillClips[Random.Range(0, firstKillClips.Length)];
			_excellentAudio = true;
		}
		
		comboCounter.text = _curCombo.ToString();
	}
	
	public void ResetCombo () {
		if ( _curCombo > _bestCombo ) {
			_bestCombo = _curCombo;
		}
		
		Player_Manager.Instance.BestCombo = _bestCombo;
		
		_curCombo = 1;
		_timer = comboReduceTime;
		guiParent.SetActive(false);
		comboCounter.text = _curCombo.ToString();
		comboSlider.sliderValue = 0.0f;
		
		excellentLabel.enabled = false;
		excellentScaleTween.Reset();
		excellentScaleTween.enabled = false;
		_excellentCounter = -1;
	}
	
	public void OnGUIEnable () {
		if ( _curCombo > 1 ) {
			guiParent.SetActive ( true );
		}
		else {
			guiParent.SetActive ( false );
		}
	}
}
