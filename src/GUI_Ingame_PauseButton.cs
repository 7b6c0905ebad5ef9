/*
 * Hooks an NGUI click listener on button in Awake; a click opens the pause menu and the fade plane
 * only while the state is Play.
 */
using UnityEngine;

public class GUI_Ingame_PauseButton : MonoBehaviour 
{
	public GUI_Pause_Menu pauseMenu;
	public GameObject button;
	
	void Awake()
	{
		UIEventListener.Get(button).onClick += this.OnButtonClick;
	}
	
	private void OnButtonClick(GameObject go)
	{
		if (Player_Manager.Instance.gameState == GameState.Play)
		{
			this.pauseMenu.ShowMenu();
		
			GUI_FadePlane.Instance.ShowGUI();
		}
	}
}
