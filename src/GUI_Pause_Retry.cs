/*
 * Pause menu retry button that tells the active spawn event the run is over, has Level_Manager
 * reload the level, closes the pause menu so time runs again, and hides the fade plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Pause_Retry : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    public GameObject   button;
   
    public GUI_Pause_Menu pauseMenu;

    //EVENT CALLS
    void OnClick()
    {
        Level_Manager.Instance.activeSpawnEvent.OnGameOver();
        Level_Manager.Instance.OnLoadLevel();
        pauseMenu.HideMenu();
        GUI_FadePlane.Instance.HideGUI();
        
        // The key names the current event, for example "spawn event 3" for ActiveSpawnEventID 3.
        SendStatistics("spawn event " + Level_Manager.Instance.ActiveSpawnEventID.ToString(), "pause retry");
        
    }
    
    void SendStatistics(string key, string value)
    {
        Dictionary<string, string> level = new Dictionary<string, string>();
        level.Add(key, value);
    }
}
