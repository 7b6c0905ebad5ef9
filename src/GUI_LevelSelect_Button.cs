/*
 * Drives one level-select button for spawnEventID. SetLocked, SetUnlocked and SetStars each show
 * one of the locked, plain or starred objects and point button at it. Clicking an unlocked button
 * sets the state to Play, loads that spawn event and hides the menu. SetMedals shows the medals
 * that Helper_Score reports for this scene and event.
 */
using UnityEngine;

public class GUI_LevelSelect_Button : MonoBehaviour 
{
	public GameObject button;
	public GUI_LevelSelect_Menu levelSelectMenu;
	public int spawnEventID;
	
	public GameObject lockedButton;
	public GameObject unlockedButton;
	public GameObject[] starsButtons;
	public UISprite accuracyMedal;
	public UISprite efficiencyMedal;
	
	private bool _locked = false;
	
	private void Start()
	{
	}
	
	private void OnClick(GameObject go)
	{
		if(!this._locked)
		{
			Player_Manager.Instance.gameState = GameState.Play;
			
			Level_Manager.Instance.ChangeSpawnEvent(this.spawnEventID);
			Level_Manager.Instance.OnLoadLevel();
			this.levelSelectMenu.HideMenu();
		}
	}
	
	public void SetLocked()
	{
		this._locked = true;
		foreach (GameObject go in this.starsButtons)
		{
			go.SetActiveRecursively(false);
		}
		this.unlockedButton.SetActiveRecursively(false);
		this.lockedButton.SetActiveRecursively(true);
		// No click listener is added here, and _locked makes OnClick ignore any listener added
		// earlier.
		this.button = this.lockedButton;
	}
	
	public void SetUnlocked()
	{
		this.lockedButton.SetActiveRecursively(false);
		this._locked = false;
		foreach (GameObject go in this.starsButtons)
		{
			go.SetActiveRecursively(false);
		}
		this.unlockedButton.SetActiveRecursively(true);
		this.button = this.unlockedButton;
		UIEventListener.Get(this.button).onClick -= this.OnClick;
		UIEventListener.Get(this.button).onClick += this.OnClick;
	}
	
	public void SetStars(int stars)
	{
		this.unlockedButton.SetActiveRecursively(false);
		this.lockedButton.SetActiveRecursively(false);
		this._locked = false;
		foreach (GameObject go in this.starsButtons)
		{
			go.SetActiveRecursively(false);
		}
		if(stars >= 1)
		{
			// starsButtons is indexed by count minus one, so 3 stars shows starsButtons[2]; a
			// count of 0 or less falls back to the plain unlocked look.
			this.starsButtons[stars-1].SetActiveRecursively(true);
			this.button = this.starsButtons[stars-1];
			UIEventListener.Get (this.button).onClick -= this.OnClick;
			UIEventListener.Get (this.button).onClick += this.OnClick;
		}
		else
		{
			this.SetUnlocked();
		}
	}
	
	public void SetMedals()
	{
		// Both medals are hidden first, so a refresh never leaves a medal showing that is no
		// longer earned.
		this.accuracyMedal.enabled = false;
		this.efficiencyMedal.enabled = false;
		
		if(Helper_Score.GetAccuracyMedal(Application.loadedLevel, this.spawnEventID))
			this.accuracyMedal.enabled = true;
		if(Helper_Score.GetEfficiencyMedal(Application.loadedLevel, this.spawnEventID))
			this.efficiencyMedal.enabled = true;
	}
}
