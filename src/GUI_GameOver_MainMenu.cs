/*
 * On click, hides the game-over menu and loads the scene whose build index is mainMenuLevelID.
 */
using UnityEngine;

public class GUI_GameOver_MainMenu : MonoBehaviour 
{
	public GameObject button;
	public GUI_GameOver_Menu gameOverMenu;
	public int mainMenuLevelID;
	
	private void OnClick()
	{
		this.gameOverMenu.HideMenu();
		Application.LoadLevel(this.mainMenuLevelID);
	}
}
