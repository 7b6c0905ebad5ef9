/*
 * On click, hides the level-select menu and loads the scene whose build index is mainMenuLevelID.
 */
using UnityEngine;

public class GUI_LevelSelec_MainMenu : MonoBehaviour 
{
	public GameObject button;
	public GUI_LevelSelect_Menu levelSelectMenu;
	public int mainMenuLevelID;
	
	private void OnClick()
	{
		this.levelSelectMenu.HideMenu();
		Application.LoadLevel(this.mainMenuLevelID);
	}
}
