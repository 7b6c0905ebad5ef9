using UnityEngine;

public class HUD_Timer : MonoBehaviour {
	public UILabel label;
	
	// Whole seconds left, e.g. 4.2 shows 5; never below 0.
	public void SetTimer ( float time ) {
		label.text = Mathf.Max(0, Mathf.CeilToInt(time)).ToString();
	}
}
