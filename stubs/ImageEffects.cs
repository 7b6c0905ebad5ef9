// Stand-in for the camera image effects (motion blur, bloom, glow), written for this project's scripts.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}

public class BloomAndLensFlares : MonoBehaviour { }

public class GlowEffect : MonoBehaviour { }
