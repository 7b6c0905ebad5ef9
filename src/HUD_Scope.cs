using UnityEngine;

public class HUD_Scope : MonoBehaviour {
	public static HUD_Scope Instance;
	
	void Awake () {
		Instance = this;
	}
	
	// The weapon's scope was just parented under the HUD: centre it.
	public void SetScope ( GameObject scope ) {
		scope.transform.localPosition = Vector3.zero;
	}
}
