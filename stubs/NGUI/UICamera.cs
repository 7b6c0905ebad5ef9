// Stand-in for the UI kit's input camera (hover and click delivery), written for this project's scripts.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	public static bool Click(GameObject go)
	{
		UIButton b = go.GetComponent<UIButton>();
		if (!go.activeInHierarchy || (b != null && !b.isEnabled)) return false;
		hoveredObject = go;
		go.SendMessage("OnClick");
		return true;
	}
}
