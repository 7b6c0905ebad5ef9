/*
 * Turns up to two touches into aiming and shooting. Each tracked touch keeps its last seen
 * position and its total distance moved. While the game is in Play, every move sends a per-frame
 * swipe vector to Player_Targeting. A touch released after moving less than tapDeadZone pixels in
 * total fires the active weapon. Touches that begin over an in-game GUI button are not tracked, so
 * pressing those buttons neither aims nor shoots.
 */
using UnityEngine;

public class TouchInfo
{
    /// <summary>
    /// Despite its name, this holds the last seen position once the touch has moved, because the
    /// Moved branch overwrites it each frame.
    /// </summary>
    public Vector2 beganPos;
    public Vector2 swipeVector;
    public float totalSwipeDistance;
    
    public TouchInfo(Vector2 beganPos)
    {
        this.beganPos = beganPos;
        swipeVector = Vector2.zero;
        totalSwipeDistance = 0f;
    }
}

public class GUI_TouchController : MonoBehaviour 
{
    //SINGLETON
    private static GUI_TouchController _instance;
    
    //VARIABLE DECLARATION
    
    public GameObject ingameGUIAnchor;
    
    public Player_Targeting playerTargeting;
    
    private UIButton[] _buttons;
    private TouchInfo[] _touches;
    
    public float swipeDeadZone = 5f;
    public float tapDeadZone = 20f;
    
    public delegate void EventHandler();
    
    public event EventHandler onTapEnded;
    
    public static GUI_TouchController Instance
    {
        get {return _instance;}    
    }
    
    void Awake()
    {    
        _instance = this;

        // Falls back to the first GUI_Ingame found in the scene when no anchor is assigned. The
        // button list is read once here, so buttons added later are not excluded from tracking.
        if(!ingameGUIAnchor)
        {
            GUI_Ingame ingameGUI = FindObjectOfType(typeof(GUI_Ingame)) as GUI_Ingame;
            if(ingameGUI)
                ingameGUIAnchor = ingameGUI.gameObject;
        }
        
        _buttons = ingameGUIAnchor.GetComponentsInChildren<UIButton>();
        // One slot per finger ID. Only IDs 0 and 1 are tracked, and a null slot means no tracked
        // touch.
        _touches = new TouchInfo[2];
    }
    
    void Start()
    {
    }
    
    void Update()
    {
        if(Input.touchCount <= 0)
            return;
        
        foreach(Touch touch in Input.touches)
        {
            //only track 2 touches
            if(touch.fingerId > 1)
                continue;
            
            //begin touch
            if(touch.phase == TouchPhase.Began)
            {
                bool skip = false;
                foreach(UIButton button in _buttons)
                {
                    // NGUI's hovered object shows whether the touch landed on one of the in-game
                    // buttons.
                    if(UICamera.hoveredObject == button.gameObject)
                    {
                        skip = true;
                        break;
                    }
                }
                if(!skip)
                    _touches[touch.fingerId] = new TouchInfo(touch.position);
            }
                
            //touch has ended or touch was canceled
            if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if(_touches[touch.fingerId] == null)
                    continue;
                
                // A cancelled touch counts like a release. With tapDeadZone 20, moves of 8 and 15
                // pixels add up to 23, so the release does not fire, while a single 5 pixel wobble
                // does.
                if(Player_Manager.Instance.gameState == GameState.Play 
                    && _touches[touch.fingerId].totalSwipeDistance < tapDeadZone)
                        Player_Manager.Instance.activeWeapon.Fire();
                
                _touches[touch.fingerId] = null;
            }
            
            //touch is moving
            if(touch.phase == TouchPhase.Moved)
            {
                if(_touches[touch.fingerId] == null)
                    continue;
                
                // Outside Play nothing is updated, so the first move after play resumes is
                // measured from the last position stored before.
                if(Player_Manager.Instance.gameState == GameState.Play)
                {
                    // The vector is the previous position minus the current one, so it points
                    // against the finger's motion: moving 10 pixels right gives (-10, 0).
                    _touches[touch.fingerId].swipeVector = _touches[touch.fingerId].beganPos - touch.position;
                    
                    playerTargeting.CalculateAimInput(_touches[touch.fingerId].swipeVector);
                
                    //calculated the total swipe distance in order to check for the tap deadzone
                    _touches[touch.fingerId].totalSwipeDistance += _touches[touch.fingerId].swipeVector.magnitude;
                    
                    // Moving the reference to the current position makes the next vector a
                    // per-frame delta rather than the distance from where the touch began.
                    _touches[touch.fingerId].beganPos = touch.position;
                }
            }
        }
    }
    
    void OnTapEnded()
    {
        if(onTapEnded != null)
            onTapEnded();
    }
}
