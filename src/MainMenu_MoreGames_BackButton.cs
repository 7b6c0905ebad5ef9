/*
 * Undoes the more-games button: hides the panel, shows the main menu again and hides this button.
 */
using UnityEngine;

public class MainMenu_MoreGames_BackButton : MonoBehaviour {

	public 	MainMenu_Menu mainMenu;
	public 	MainMenu_MoreGamesButton moreGames;

	void Start () {
	}
	
	void OnClick()
	{
		moreGames.guiParent.SetActive(false);
		mainMenu.ShowMenu();
		gameObject.SetActive(false);
	}
}
