/*
 * Hides the more-games panel and its back button at start. On click, it hides the main menu, shows
 * the panel and back button, and replays the slide-in tween.
 */
using UnityEngine;

public class MainMenu_MoreGamesButton : MonoBehaviour {

	public 	GameObject guiParent;
	public 	MainMenu_Menu mainMenu;
	public 	TweenPosition positionTween;
	public 	MainMenu_MoreGames_BackButton backButton;
	
	// Use this for initialization
	void Start () {
		guiParent.SetActive(false);
		backButton.gameObject.SetActive(false);
	}
	
	void OnClick()
	{
		// Resetting first makes the tween play from its start on every opening.
		positionTween.Reset();
		mainMenu.HideMenu();
		guiParent.SetActive(true);
		positionTween.enabled = true;
		backButton.gameObject.SetActive(true);
	}
}
