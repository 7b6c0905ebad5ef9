/*
 * On click, hides the shop menu and shows the main menu again.
 */
using UnityEngine;

public class MainMenu_Shop_Back : MonoBehaviour {
	public 	GameObject button;
	public	MainMenu_Shop_Menu	shopMenu;
	public 	MainMenu_Menu mainMenu;
		
	void OnClick()
	{
		shopMenu.HideMenu();
		mainMenu.ShowMenu();
	}
}
