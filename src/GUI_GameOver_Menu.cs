/*
 * Shows and hides the game-over screen. ShowMenu raises onShowMenu, sets the game state to
 * GameOver, replays the slide-in tween, labels the failed level, starts the fade plane, activates
 * every gameOverMenu object and hides Next when no later level is unlocked. HideMenu raises
 * onHideMenu, stops and rewinds the tween, and deactivates the same objects. Start calls HideMenu
 * so the screen begins hidden, and each game-over button calls it before it acts.
 */
using UnityEngine;

public class GUI_GameOver_Menu : MonoBehaviour 
{
	public delegate void EventHendler();
	public event EventHendler onShowMenu;
	public event EventHendler onHideMenu;
	
	public GUI_GameOver_Next nextButton;
	public GameObject[] gameOverMenu;
	public UILabel levelNameLabel;
	public TweenPosition positionTween;
	
	private void Start()
	{
		this.HideMenu();
	}
	
	public void ShowMenu()
	{
		this.OnShowMenu();
		
		Player_Manager.Instance.gameState = GameState.GameOver;
		// Rewinding before enabling makes the tween replay from its start each time the menu
		// opens.
		this.positionTween.Reset();
		this.positionTween.enabled = true;
		
		// Spawn-event IDs start at zero, so ID 0 is shown as "level 1 failed".
		this.levelNameLabel.text = "level " + (Level_Manager.Instance.ActiveSpawnEventID + 1) + " failed";
		
		GUI_FadePlane.Instance.ShowGUI();
		
		foreach (GameObject obj in this.gameOverMenu)
		{
			obj.SetActiveRecursively(true);
		}
		
		// check if there is a next button
		if(Level_Manager.Instance.UnlockedSpawnEventID <= Level_Manager.Instance.ActiveSpawnEventID)	// there are no more levels available
			this.nextButton.button.SetActiveRecursively(false);
		
		// Statistik ***************************************

			this.SendStatistics("spawn event " + Level_Manager.Instance.ActiveSpawnEventID.ToString(), "game over");
			
        // end statistik *********************************
	}
	
	public void HideMenu()
	{		
		this.OnHideMenu();
		
		this.positionTween.enabled = false;
		this.positionTween.Reset();
		
		foreach (GameObject obj in this.gameOverMenu)
		{
			obj.SetActiveRecursively(false);
		}
	}
	
	private void OnShowMenu()
	{
	   if (this.onShowMenu != null)
	   {
	       this.onShowMenu();
	   }
	}
	
	private void OnHideMenu()
	{
		if (this.onHideMenu != null)
		{
			this.onHideMenu();
		}
	}
	
	private void SendStatistics( string key, string value )
	{
		System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
		dict.Add( key, value );
	}
}
