/*
 * Pause menu button that leaves the running spawn event for the level select screen. It closes the
 * pause menu, which restores time, cancels the event and hides the in-game GUI. The state ends as
 * GameOver because levelSelectMenu.ShowMenu runs last.
 */
using UnityEngine;

public class GUI_Pause_LevelMenu : MonoBehaviour 
{
    //VARIABLE DECLARATION
    
    public GameObject   button;
    
    public GUI_Pause_Menu           pauseMenu;
     public GUI_LevelSelect_Menu    levelSelectMenu;
    public GUI_Ingame               inGameGUI;
    
    //EVENT CALLS
    void OnClick()
    {
        Player_Manager.Instance.gameState = GameState.Play;
        pauseMenu.HideMenu();
        Level_Manager.Instance.CancelActiveEvent();
        inGameGUI.HideGUI();
        levelSelectMenu.ShowMenu();
    }
}
