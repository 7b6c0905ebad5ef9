/*
 * Win screen button that closes the win menu and then loads the scene at mainMenuLevelID.
 */
using UnityEngine;

public class GUI_Win_MainMenu : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    
    public GameObject   button;
    
    public GUI_Win_Menu             winMenu;
    
    public int                      mainMenuLevelID;
    
    //EVENT CALLS
    void OnClick()
    {
        winMenu.HideMenu();
        Application.LoadLevel(mainMenuLevelID);
    }
}
