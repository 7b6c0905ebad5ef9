/*
 * Win screen retry button whose action depends on the star count that GUI_Win_Menu passes in. More
 * than one star replays the level at once. Zero or one star closes the win menu and opens the
 * better-weapon popup, whose own buttons decide what happens next.
 */
using UnityEngine;

public class GUI_Win_Retry : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    public GameObject       button;

    public GUI_Win_Menu     winMenu;
    
    public GUI_Ingame       inGameGUI;
    
    public GUI_Win_BuyBetterWeapon  betterWeaponPopup;
    
    private int             _starCount;
    
    //PROPERTY BLOCKS
    
    public int StarCount
    {
        set {_starCount = value;}
    }
    //EVENT CALLS
    void OnClick()
    {
        if(_starCount > 1)
        {
            Level_Manager.Instance.OnLoadLevel();
            winMenu.HideMenu();
            GUI_FadePlane.Instance.HideGUI();
        }
        else
        {
            winMenu.HideMenu();
            betterWeaponPopup.ShowMenu();
        }
    }
}
