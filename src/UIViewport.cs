/*
 * Docks this UI camera's viewport to the screen area between two marker transforms, as seen by a
 * source camera that defaults to the main camera. Every LateUpdate it projects both markers to
 * screen pixels and turns them into a normalized viewport rect. It then scales the orthographic
 * size by the rect's height.
 */
using UnityEngine;

/// <summary>
/// This script should be attached to each one of your cameras that's used to draw the UI.
/// The script will then adjust the final rect of the camera based on the corners of the object
/// you specify. The most common use would be for docking cameras to some object within your UI,
/// or to make a camera that's only used to draw a minimap.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// LateUpdate runs after transforms have moved this frame, so the markers are read at their
	/// final positions.
	/// </summary>
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// The viewport origin is bottom-left, so y comes from the bottom-right marker; e.g. on
			// 1000x500 with tl (100,400) and br (300,100) the rect is (0.1, 0.2, 0.2, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Scaling by height keeps world units per pixel the same as a full-screen camera of
			// size fullSize, e.g. 1 × 0.6 = 0.6.
			float size = fullSize * rect.height;

			// Is the rect different? Apply it
			if (rect != mCam.rect) mCam.rect = rect;

			// Is the size different?
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
