/*
 * Win screen button that advances to the next spawn event, reloads the level through
 * Level_Manager, and closes the win menu and the fade plane.
 */
using UnityEngine;

public class GUI_Win_Next : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    
    public GameObject   button;
    
    public GUI_Win_Menu     winMenu;
    
    //EVENT CALLS
    void OnClick()
    {
        Level_Manager.Instance.ChangeSpawnEvent(Level_Manager.Instance.ActiveSpawnEventID+1);
        Level_Manager.Instance.OnLoadLevel();
        winMenu.HideMenu();
        GUI_FadePlane.Instance.HideGUI();
    }
}
