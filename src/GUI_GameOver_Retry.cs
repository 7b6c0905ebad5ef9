/*
 * On click, reloads the current spawn event's level and hides the game-over menu and the fade
 * plane.
 */
using UnityEngine;

public class GUI_GameOver_Retry : MonoBehaviour 
{
	public GameObject button;
	public GUI_GameOver_Menu gameOverMenu;
	
	private void OnClick()
	{
		Level_Manager.Instance.OnLoadLevel();
		this.gameOverMenu.HideMenu();
		GUI_FadePlane.Instance.HideGUI();
	}
}
