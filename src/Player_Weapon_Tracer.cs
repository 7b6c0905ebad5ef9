/*
 * Shows one shot's line at a time. StartDrawTracer puts both ends on the start point and shows the
 * line, SetTarget moves the far end, and StartFade hides the line fadeTime seconds later. A new
 * StartDrawTracer cancels any pending fade.
 */
using UnityEngine;

public class Player_Weapon_Tracer : MonoBehaviour {
	public float fadeTime = 0.2f;
	
	private LineRenderer _line = null;
	private float _fadeTimer = 0f;
	
	void Awake () {
		_line = GetComponent<LineRenderer>();
		_line.enabled = false;
	}
	
	void Update () {
		if(_fadeTimer > 0f) {
			_fadeTimer -= Time.deltaTime;
			if(_fadeTimer <= 0f) {
				_line.enabled = false;
			}
		}
	}
	
	// Called by the flying projectile every frame, so the line's end follows it.
	public void SetTarget ( Transform target ) {
		_line.SetPosition(1, target.position);
	}
	
	public void StartDrawTracer ( Vector3 start ) {
		_line.SetPosition(0, start);
		_line.SetPosition(1, start);
		_line.enabled = true;
		_fadeTimer = 0f;
	}
	
	public void StartFade () {
		_fadeTimer = fadeTime;
	}
}
