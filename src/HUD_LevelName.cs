/*
 * Flashes a "level N" banner for a spawn event. ShowGUI writes the number, activates the object
 * and replays both tweens. When the color tween finishes it calls HideGUI, which deactivates the
 * object and rewinds the tweens. Awake sets Instance before Start deactivates the object, so the
 * banner stays reachable while hidden.
 */
using UnityEngine;

public class HUD_LevelName : MonoBehaviour 
{
    
    //SINGLETON
    private static HUD_LevelName _instance;
    
    //VARIABLE DECLARATIONS
    
    public TweenScale   scaleTween;
    public TweenColor   colorTween;
    public UILabel      label;
    
    //PROPERTY BLOCKS
    public static HUD_LevelName Instance
    {
        get {return _instance;}
    }
    
    //INITIALISATION
    void Awake()
    {
        _instance = this;
    }
    
    void Start()
    {
        gameObject.SetActive(false);
        scaleTween.enabled = false;
        colorTween.enabled = false;
    }
    
    public void ShowGUI(int spawnEventID)
    {
        // Spawn event IDs start at 0, so ID 0 is shown as level 1.
        label.text = "level " + (spawnEventID + 1);
        gameObject.SetActive(true);
        scaleTween.Reset();
        scaleTween.enabled = true;
        colorTween.Reset();
        colorTween.enabled = true;
        colorTween.callWhenFinished = "HideGUI";
    }
    
    public void HideGUI()
    {
        gameObject.SetActive(false);
        scaleTween.Reset();
        scaleTween.enabled = false;
        colorTween.Reset();
        colorTween.enabled = false;
    }
}
