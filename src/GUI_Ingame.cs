/*
 * Toggles the in-game HUD. HideGUI deactivates the inGameGUI objects and, when asked, the scope,
 * then rewinds and stops the slide tweens. ShowGUI reactivates them, replays the tweens from the
 * start and raises onEnableGUI. Start hooks HideGUI to Level_Manager's all-enemies-killed and
 * max-enemies-reached events, creates a bottom smart banner, and starts with the HUD hidden.
 * OnLevelLoaded only raises onNewGame.
 */
using UnityEngine;

public class GUI_Ingame : MonoBehaviour 
{
	public delegate void EventHandler();
	public event EventHandler onNewGame;
	public event EventHandler onEnableGUI;
	
	public GameObject[] inGameGUI;
	public GUI_GameOver_Menu gameOverMenu;
	public GUI_Win_Menu winMenu;
	public GameObject scopeTexture;
	public TweenPosition[] positionTweens;
	public string[] androidTestDevices;
	
	// Use this for initialization
	private void Start () 
	{	
		Level_Manager.Instance.onAllEnemiesKilled += new Level_Manager.EventHandler(this.HideGUI);
		Level_Manager.Instance.onMaxEnemiesReachedTarget += new Level_Manager.EventHandler(this.HideGUI);
		
		// Only the presence of this key matters, not its stored value.
		if(!PlayerPrefs.HasKey("ad_banner_disabled")) {
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		}
		
		this.HideGUI();
	}
	
	public void HideGUI(bool disableScope)
	{
		foreach (GameObject obj in this.inGameGUI)
		{
			obj.SetActiveRecursively(false);
		}
		
		// scopeTexture may be unassigned, in which case it is skipped here and in ShowGUI.
		if(disableScope && this.scopeTexture)
			this.scopeTexture.SetActive(false);
		
		foreach(TweenPosition t in this.positionTweens)
		{
			t.Reset();
			t.enabled = false;
		}
	}
	
	public void ShowGUI()
	{
		foreach (GameObject obj in this.inGameGUI)
		{
			obj.SetActiveRecursively(true);
		}
	
		if(this.scopeTexture)
			this.scopeTexture.SetActive(true);
		
		foreach(TweenPosition t in this.positionTweens)
		{
			t.Reset();
			t.enabled = true;
		}
		
		this.OnEnableGUI();
	}
	
	public void HideGUI()
	{
		this.HideGUI(true);
	}
	
	public void OnLevelLoaded()
	{
		this.OnNewGame();
	}
	
	private void OnNewGame()
	{
	   if (this.onNewGame != null)
	   {
	       this.onNewGame();
	   }
	}
	
	private void OnEnableGUI()
	{
		if (this.onEnableGUI != null)
		{
			this.onEnableGUI();
		}
	}
}
