/*
 * On click, hides the game-over menu and opens the level-select menu in its place.
 */
using UnityEngine;

public class GUI_GameOver_LevelSelect : MonoBehaviour 
{
	public GameObject button;
	public GUI_GameOver_Menu gameOverMenu;
	public GUI_LevelSelect_Menu levelSelectMenu;
	
	private void OnClick()
	{
		this.gameOverMenu.HideMenu();
		this.levelSelectMenu.ShowMenu();
	}
}
