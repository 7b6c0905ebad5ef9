/*
 * On Awake, rewrites the attached GUITexture's pixelInset through GUI_Helper.CalculateOffset,
 * scaling height by screen height when CalculateScale is set and by screen width otherwise.
 */
using UnityEngine;

public class CalculateGUITextureInset : MonoBehaviour {
	
	public bool CalculateScale;
	
	// Use this for initialization
	private void Awake () {
		if(CalculateScale)	// Scale
			GetComponent<GUITexture>().pixelInset = GUI_Helper.CalculateOffset(GetComponent<GUITexture>().pixelInset, true);
		else	// don't scale
			GetComponent<GUITexture>().pixelInset = GUI_Helper.CalculateOffset(GetComponent<GUITexture>().pixelInset, false);
	}
}
