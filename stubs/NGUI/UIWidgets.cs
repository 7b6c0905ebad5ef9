// Stand-in for the UI kit's widgets (label, sprite, slider, button, tools), written for this project's scripts.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public static class NGUITools
{
	public static float soundVolume = 1;
}
