/*
 * On click, hides the main menu and shows the shop menu.
 */
using UnityEngine;

public class MainMenu_Menu_Shop : MonoBehaviour {
	public 	GameObject button;
	public	MainMenu_Shop_Menu	shopMenu;
	public 	MainMenu_Menu mainMenu;
		
	public void OnClick()
	{
		mainMenu.HideMenu();
		shopMenu.ShowMenu();
	}
}
