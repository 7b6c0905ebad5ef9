/*
 * Zoom button that changes the camera field of view through Player_Camera, only while the game is
 * in Play. It reacts to an NGUI click or, on desktop devices, to a right mouse button release.
 */
using UnityEngine;

public class GUI_ZoomButton : MonoBehaviour 
{
    //VARIABLE DECLARATION
    
    public GameObject   button;
    
    
    void Awake()
    {
        UIEventListener.Get(button).onClick += OnButtonClick;
    }
    
    void Update()
    {
        if(SystemInfo.deviceType == DeviceType.Desktop)
        {
            if(Input.GetMouseButtonUp(1))
                OnButtonClick(gameObject);
        }
    }
    
    void OnButtonClick(GameObject go)
    {
        if(Player_Manager.Instance.gameState == GameState.Play)
        {
            Player_Camera.Instance.ChangeFOV();
        }
    }
}
