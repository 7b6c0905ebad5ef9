/*
 * Pause menu button that closes the pause menu before loading the main menu scene. Closing first
 * sets Time.timeScale back to 1, which would otherwise stay 0 across the load.
 */
using UnityEngine;

public class GUI_Pause_MainMenu : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    
    public GameObject   button;
    
    public GUI_Pause_Menu           pauseMenu;
    
    public int                      mainMenuLevelID;
    
    //EVENT CALLS
    void OnClick()
    {
        pauseMenu.HideMenu();
        Application.LoadLevel(mainMenuLevelID);
    }
}
