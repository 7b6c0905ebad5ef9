// Stand-in for the UI kit's tweens (timing and finish callback only), written for this project's scripts.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	public string callWhenFinished;
	float factor;

	public void Reset()
	{
		factor = 0;
	}

	protected void Update()
	{
		factor = Mathf.Min(1, factor + Time.unscaledDeltaTime / duration);
		if (factor < 1) return;
		enabled = false;
		if (!string.IsNullOrEmpty(callWhenFinished)) SendMessageUpwards(callWhenFinished);
	}
}

public class TweenPosition : UITweener { }
public class TweenScale : UITweener { }
public class TweenColor : UITweener { }
public class TweenRotation : UITweener { }
