/*
 * Shows and hides the level select screen. Showing it sets the game state to GameOver, replays the
 * slide-in tween, shows the fade plane, activates the menu objects and refreshes every button.
 * Hiding it stops and rewinds the tween, hides the fade plane and deactivates the objects. Both
 * raise their matching event first, so subscribers run before the menu changes. Start opens the
 * screen as soon as the scene begins.
 */
using UnityEngine;

public class GUI_LevelSelect_Menu : MonoBehaviour {
    
    //VARIABLE DECLARATION
    
    public GUI_LevelSelect_Button[] buttons;
    public GameObject[] levelSelectMenu;
    public TweenPosition positionTween;
    
    //EVENT HANDLING
    public delegate void EventHendler();
    
    public event EventHendler onShowMenu;
    public event EventHendler onHideMenu;
    

    void Start()
    {
        ShowMenu();
    }

    public void ShowMenu()
    {
        OnShowMenu();
        Player_Manager.Instance.gameState = GameState.GameOver;
        positionTween.Reset();
        positionTween.enabled = true;
        GUI_FadePlane.Instance.ShowGUI();
        foreach(GameObject go in levelSelectMenu)
        {
            go.SetActiveRecursively(true);
        }
        for(int i = 0; i < buttons.Length; i++)
        {
            // A button is unlocked when its ID is at or below the highest unlocked ID. With
            // UnlockedSpawnEventID 2, IDs 0 to 2 show the stars saved for this scene and IDs 3 and
            // above are locked.
            if(buttons[i].spawnEventID <= Level_Manager.Instance.UnlockedSpawnEventID)
            {
                buttons[i].SetStars(Helper_Score.GetStars(Application.loadedLevel, buttons[i].spawnEventID));
            }
            else
            {
                buttons[i].SetLocked();
            }
            buttons[i].SetMedals();
        }
    }
    
    public void HideMenu()
    {
        OnHideMenu();
        GUI_FadePlane.Instance.HideGUI();
        positionTween.enabled = false;
        positionTween.Reset();
        foreach(GameObject go in levelSelectMenu)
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
