/*
 * On click, switches Level_Manager to the next spawn event, reloads the level, then hides the
 * game-over menu and the fade plane.
 */
using UnityEngine;

public class GUI_GameOver_Next : MonoBehaviour 
{
	public GameObject button;
	public GUI_GameOver_Menu gameOverMenu;
	
	private void OnClick()
	{
		Level_Manager.Instance.ChangeSpawnEvent(Level_Manager.Instance.ActiveSpawnEventID + 1);
		Level_Manager.Instance.OnLoadLevel();
		this.gameOverMenu.HideMenu();
		GUI_FadePlane.Instance.HideGUI();
	}
}
