/*
 * Converts desktop mouse movement into clamped yaw and pitch for Player_Camera. While the game
 * state is Play, each frame's mouse delta is scaled by a field-of-view-based sensitivity and the
 * user setting, added to _camX/_camY and clamped to cameraBounds. The result is written as
 * InputEulerAngles with pitch _camY and yaw -_camX. Showing the win or game-over menu resets both
 * angles to the inspector values camX/camY.
 */
using UnityEngine;

public class Player_Targeting : MonoBehaviour {
	
	private Vector3 _startScreenPos;
	private bool _aimStarted;
	
	public float camX = 0f;
	public float camY = 0f;
	
	private float _camX;
	private float _camY;
	
	private float _actualSensitivity;
	
	public float normalSensitivity = 0.025f;
	public float zoomedSensitivity = 0.012f;
	
	public Vector2 cameraBounds = new Vector2(45f, 45f);
	public float camSmoothing = 15f;
	
	private Vector3 _previousCamAngle = Vector3.zero;
	
	private int _touchID = -1;
	
	/// <summary>
	/// The setters don't clamp; CalculateAimVector applies the bounds and pushes the angles to the
	/// camera afterwards.
	/// </summary>
	public float CamX {
		get {
			return _camX;
		}
		
		set {
			_camX = value;
		}
	}
	
	public float CamY {
		get {
			return _camY;
		}
		
		set {
			_camY = value;
		}
	}
	
	void Awake() {
		
	}
	
	// Use this for initialization
	void Start () {
		// Both menus call OnGameOver when shown, so the view recentres on either ending.
		Level_Manager.Instance.winMenu.onShowMenu += new GUI_Win_Menu.EventHendler(OnGameOver);
		Level_Manager.Instance.gameOverMenu.onShowMenu += new GUI_GameOver_Menu.EventHendler(OnGameOver);
		_camX = camX;
		_camY = camY;
		_actualSensitivity = normalSensitivity;
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY, -_camX, 0f);
		_previousCamAngle = Player_Camera.Instance.InputEulerAngles;
		Player_Camera.Instance.ResetCamera();
		
		// Seeding the last mouse position here keeps the first frame's delta from equalling the
		// cursor's whole screen offset.
		if(SystemInfo.deviceType == DeviceType.Desktop) {
			_startScreenPos = Input.mousePosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Player_Manager.Instance.gameState != GameState.Play)
			return;
		
		if(SystemInfo.deviceType == DeviceType.Desktop) {
			// Last minus current: moving the mouse right makes x negative, lowering _camX and so
			// raising the yaw -_camX.
			Vector3 aimVector = ( _startScreenPos - Input.mousePosition );
			CalculateAimInput(aimVector);
			
			_startScreenPos = Input.mousePosition;
		}
	}
	
	public void CalculateAimVector() {
		_camX = Mathf.Clamp(_camX, -cameraBounds.x, cameraBounds.x);
		_camY = Mathf.Clamp(_camY, -cameraBounds.y, cameraBounds.y);
		
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY, -_camX, 0f);
	}

	
	public void CalculateAimInput(Vector3 aimVector) {
		if(Player_Camera.Instance.Zoomed) {
			// Sensitivity scales with FOV, so aiming slows when zoomed: with normalSensitivity
			// 0.025, FOV 15 gives 0.375 per pixel and FOV 3 gives 0.075, before the user setting
			// multiplies it.
			_actualSensitivity = normalSensitivity * Player_Camera.Instance.zoomFOV;
		} else {
			_actualSensitivity = normalSensitivity * Player_Camera.Instance.defaultFOV;
		}
		
		_camX += aimVector.x * _actualSensitivity * GUI_Pause_Settings_Sensitivity.Instance.NormalizedCurSensitivity;
		_camY += aimVector.y * _actualSensitivity * GUI_Pause_Settings_Sensitivity.Instance.NormalizedCurSensitivity;
		// With cameraBounds (45, 45), both angles stay within -45 to 45.
		_camX = Mathf.Clamp(_camX, -cameraBounds.x, cameraBounds.x);
		_camY = Mathf.Clamp(_camY, -cameraBounds.y, cameraBounds.y);
		
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY, -_camX, 0f);
		_previousCamAngle = Player_Camera.Instance.InputEulerAngles;
	}
	
	void OnGameOver() {
		_camX = camX;
		_camY = camY;
		
		Player_Camera.Instance.InputEulerAngles = new Vector3(_camY, -_camX, 0f);
		Player_Camera.Instance.ResetCamera();
	}
}
