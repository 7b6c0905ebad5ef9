/*
 * Win screen button that moves Level_Manager on to the next spawn event, closes the win menu and
 * opens the level select screen.
 */
using UnityEngine;

public class GUI_Win_LevelSelect : MonoBehaviour {

    //VARIABLE DECLARATIONS
    
    public GameObject   button;
    
    public GUI_Win_Menu             winMenu;
    public GUI_LevelSelect_Menu     levelSelectMenu;
    
    //EVENT CALLS
    void OnClick()
    {
        Level_Manager.Instance.ChangeSpawnEvent(Level_Manager.Instance.ActiveSpawnEventID+1);
        winMenu.HideMenu();
        levelSelectMenu.ShowMenu();
    }
}
