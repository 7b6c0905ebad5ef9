/*
 * Fades a full-screen NGUI sprite toward endColor and turns on the Player_Camera blur while a menu
 * is shown, and clears both when it is hidden. Awake publishes the one instance that menus reach
 * through Instance. ShowGUI starts the fade, and Update advances it each frame until alpha reaches
 * 0.85, where the blur is set to endBlurAmount and fading stops.
 */
using UnityEngine;

public class GUI_FadePlane : MonoBehaviour 
{
	private static GUI_FadePlane _instance = null;
	public UISprite planeTexture;
	public Color endColor;
	private Color _startColor;
	private bool _isFading;
	public float fadeTime = 1.5f;
	public float endBlurAmount = 0.6f;
	
	public static GUI_FadePlane Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	void Start()
	{
		// Keeps the sprite's RGB at zero alpha, so every fade starts fully transparent and HideGUI
		// returns to that state.
		this._startColor = new Color(this.planeTexture.color.r, this.planeTexture.color.g, this.planeTexture.color.b, 0f);
	}
	
	void Update()
	{
		if( this._isFading )
		{
			// Blend color and blur
			if(this.planeTexture.color.a < 0.85f) 
			{
				this.planeTexture.color = Color.Lerp(this.planeTexture.color, this.endColor, this.fadeTime * Time.fixedDeltaTime);
				Player_Camera.Instance.Blur.blurAmount = Mathf.Lerp(0, this.endBlurAmount, this.planeTexture.color.a / 0.85f );
			}
			else
			{
				// set color and blur (just to be safe ;-) )
				Player_Camera.Instance.Blur.blurAmount = this.endBlurAmount;
				this._isFading = false;
			}
		}
	}
	
	public void ShowGUI()
	{
		Player_Camera.Instance.Blur.enabled = true;
		this.planeTexture.color = this._startColor;
		this.planeTexture.enabled = true;
		this._isFading = true;
	}
	
	public void HideGUI()
	{
		this._isFading = false;
		this.planeTexture.color = this._startColor;
		this.planeTexture.enabled = false;
		Player_Camera.Instance.Blur.enabled = false;
	}
}
