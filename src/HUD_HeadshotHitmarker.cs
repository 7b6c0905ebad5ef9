/*
 * Headshot hitmarker that appears at a hit point, follows that point on screen and disappears when
 * its color tween ends. ShowHitmarker stores the world point, restarts both tweens and activates
 * the marker. While it is active, Update re-projects the point through the aim camera every frame.
 * The color tween's finish callback deactivates it.
 */
using UnityEngine;

public class HUD_HeadshotHitmarker : MonoBehaviour 
{
    //SINGLETON
    private static HUD_HeadshotHitmarker _instance;
    
    //VARIABLE DECLARATION
    public GameObject hitmarker;
    
    private TweenColor _colorTween;
    private TweenScale _scaleTween;
    
    private Vector3 _worldHitPos;
    private Vector3 _halfScreen;
    
    
    public static HUD_HeadshotHitmarker Instance
    {
        get {return _instance;}
    }
    
    //INITIALISATION
    void Awake()
    {
        _instance = this;
        _colorTween = hitmarker.GetComponent<TweenColor>();
        _scaleTween = hitmarker.GetComponent<TweenScale>();
    }
    
    void Start()
    {
        hitmarker.SetActive(false);
        _halfScreen = new Vector3(Screen.width/2, Screen.height/2, 0);
    }
    
    void Update()
    {
        //to follow camera movement, convert world point every frame
        if(!hitmarker.activeInHierarchy)
            return;
        
        // Screen pixels minus half the screen size give an offset from the centre. On a 1280 by
        // 720 screen, a point at (800, 400) lands at (160, 40).
        hitmarker.transform.localPosition = Player_Camera.Instance.aimCamera.WorldToScreenPoint(_worldHitPos) - _halfScreen;
    }
    
    public void ShowHitmarker(Vector3 hitPoint)
    {
        _colorTween.Reset();
        _scaleTween.Reset();
        _colorTween.enabled = true;
        _scaleTween.enabled = true;
        // The finish callback is named by string, so renaming OnTweenEnded would stop the marker
        // from hiding.
        _colorTween.callWhenFinished = "OnTweenEnded";
        hitmarker.SetActive(true);
        _worldHitPos = hitPoint;
    }
    
    //EVENT HANDLING
    void OnTweenEnded()
    {
        hitmarker.SetActive(false);
    }
}
