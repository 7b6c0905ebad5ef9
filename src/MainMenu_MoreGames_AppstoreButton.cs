/*
 * Opens the configured url on click.
 */
using UnityEngine;

public class MainMenu_MoreGames_AppstoreButton : MonoBehaviour {

	public 	string url = "www.google.com";

	void Start () {
	}
	
	void OnClick()
	{
		Application.OpenURL(url);
	}
}
