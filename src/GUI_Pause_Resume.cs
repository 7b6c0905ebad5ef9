/*
 * Resume button that closes the pause menu, which restores time, brings back the in-game GUI and
 * hides the fade plane.
 */
using UnityEngine;


public class GUI_Pause_Resume : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    public GameObject   button;
   
    public GUI_Pause_Menu           pauseMenu;
    public GUI_Ingame               inGameGUI;
    
    //EVENT CALLS
    void OnClick()
    {
        // Play is set 0.3 seconds of game time later. Until then the state stays Pause, so
        // GUI_TouchController fires no shot for touches that end in that window.
        Invoke("SetPlayState", .3f);
        pauseMenu.HideMenu();
        inGameGUI.ShowGUI();
        GUI_FadePlane.Instance.HideGUI();
    }
    
    void SetPlayState()
    {
        Player_Manager.Instance.gameState = GameState.Play;
    }
}
