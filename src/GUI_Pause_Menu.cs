/*
 * Pauses and resumes play. ShowMenu sets the Pause state, replays the slide-in tween, hides the
 * in-game GUI, activates the menu objects and freezes time with Time.timeScale 0. HideMenu puts
 * timeScale back to 1 and deactivates the objects. Start hides the menu so a scene begins
 * unpaused. The resume, retry, main menu and level select buttons all close the menu through
 * HideMenu.
 */
using UnityEngine;

public class GUI_Pause_Menu : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    
    public  GUI_Ingame              inGameGUI;
         
    public  GameObject[]            pauseMenu;
    public  TweenPosition           positionTween;
    
    // EVENT HANDLING
    public delegate void EventHendler();
    
    public event EventHendler onShowMenu;
    public event EventHendler onHideMenu;
    
    
    void Start()
    {
        HideMenu();
    }
    
    public void ShowMenu()
    {
        OnShowMenu();
        Player_Manager.Instance.gameState = GameState.Pause;
        // Reset rewinds the tween so that every showing replays the slide-in from its start.
        positionTween.Reset();
        positionTween.enabled = true;
        inGameGUI.HideGUI(false);
        foreach(GameObject go in pauseMenu)
        {
            go.SetActiveRecursively(true);
        }
        Time.timeScale = 0;
    }
    
    public void HideMenu()
    {
        Time.timeScale = 1;
        OnHideMenu();
        positionTween.enabled = false;
        positionTween.Reset();
        foreach(GameObject go in pauseMenu)
        {
            go.SetActiveRecursively(false);
        }
    }
    
    void OnShowMenu()
    {
        if(onShowMenu != null)
            onShowMenu();
    }
    
    void OnHideMenu()
    {
        if(onHideMenu != null)
            onHideMenu();
    }
}
