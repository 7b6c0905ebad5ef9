/*
 * Drives the aim camera: each frame it applies euler angles set from outside and, during a zoom,
 * lerps the field of view to a target over zoomTime while motion blur fades out. ChangeFOV toggles
 * between zoomFOV and the normal FOV and enters or exits bullet time with the same duration, so
 * zoom and time scale fade together. _normalFOV is set only by ResetCamera.
 */
using UnityEngine;

public class Player_Camera : MonoBehaviour {
	private static Player_Camera _instance;
	public Camera aimCamera;
	public Transform startLookTarget;
	public float defaultFOV;
	public float zoomFOV;
	public float zoomTime = 0.3f;
	
	private MotionBlur _blur;
	private BloomAndLensFlares _bloom;
	private GlowEffect _glow;
	private float _defaultBlurAmount;
	private Vector3 _inputEulerAngles;
	private float _targetFOV;
	private float _normalFOV;
	
	private bool _zoomed;
	private bool _zooming;
	private float _zoomTimer;
	
	public static Player_Camera Instance { get { return _instance; } }
	public Vector3 InputEulerAngles { get { return _inputEulerAngles; } set { _inputEulerAngles = value; } }
	public bool Zoomed { get { return _zoomed; } }
	public MotionBlur Blur { get { return _blur; } }
	public BloomAndLensFlares Bloom { get { return _bloom; } }
	public GlowEffect Glow { get { return _glow; } }
	
	void Awake () {
		_instance = this;
		// Falls back to Camera.main, and the image effects are read from whichever camera ends up
		// being used.
		if ( !aimCamera ) {
			aimCamera = Camera.main;
		}
		if ( !_blur ) {
			_blur = aimCamera.GetComponent<MotionBlur> ();
		}
		if ( !_bloom ) {
			_bloom = aimCamera.GetComponent<BloomAndLensFlares> ();
		}
		if ( !_glow ) {
			_glow = aimCamera.GetComponent<GlowEffect> ();
		}
	}
	
	void Start () {
		_zoomed = false;
		_zooming = false;
		_zoomTimer = 0.0f;
		
		_blur.enabled = false;
		_bloom.enabled = false;
		
		if ( PlayerPrefs.GetInt( "Settings_Video_Glow" ) == 0 ) {
			_glow.enabled = false;
		}
		
		_defaultBlurAmount = _blur.blurAmount;
	}
	
	void Update () {
		// set the euler angles to the calculated ones in targeting script
		aimCamera.transform.localEulerAngles = _inputEulerAngles;
		
		if ( _zooming ) {
			if ( _zoomTimer < zoomTime ) {
				// t starts at 1, giving the current FOV, and falls toward 0 as the timer runs;
				// with zoomTime 0.3 and 0.15 elapsed, the FOV moves halfway from its current value
				// to the target that frame.
				aimCamera.fov = Mathf.Lerp ( _targetFOV, aimCamera.fov, 1 - _zoomTimer / zoomTime );
				_blur.blurAmount = Mathf.Lerp ( 0, _defaultBlurAmount, 1 - _zoomTimer / zoomTime );
				_zoomTimer += Time.deltaTime;
			}
			else {
				aimCamera.fov = _targetFOV;
				_blur.enabled = false;
				_zooming = false;
				_zoomTimer = 0.0f;
			}
		}
	}
	
	public void ChangeFOV () {
		// Calls made while a zoom is running are ignored, so the zoom state and bullet time cannot
		// flip twice mid-fade.
		if ( _zooming == false ) {
			_zoomed = !_zoomed;
			
			if ( _zoomed ) {
				_targetFOV = zoomFOV;
				Player_BulletTime.Instance.EnterBulletTime ( zoomTime );
			}
			else {
				_targetFOV = _normalFOV;
				Player_BulletTime.Instance.ExitBulletTime ( zoomTime );
			}
			
			StartFOVLerp ();
		}
	}
	
	private void StartFOVLerp () {
		_zooming = true;
		_zoomTimer = 0.0f;
		_blur.enabled = true;
	}
	 
	public void ResetCamera () {
		// reset camera euler angles and FOV setting
		aimCamera.transform.localEulerAngles = _inputEulerAngles;
		
		_normalFOV = defaultFOV;
		_targetFOV = _normalFOV;
		
		// A zoomed camera unzooms with the usual lerp and bullet-time exit; otherwise the FOV
		// snaps.
		if ( _zoomed ) {
			ChangeFOV ();
		}
		else {
			aimCamera.fov = _targetFOV;
		}
	}
}
