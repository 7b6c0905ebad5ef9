/*
 * Popup offering a better weapon after a poor result. ShowMenu picks one random entry from
 * weapons, shows only its icon and name, activates the popup and hooks up the yes and no buttons.
 * HideMenu deactivates the popup and unhooks the buttons, so the handlers are attached only while
 * it is open. Yes creates a shop loader and loads the main menu scene. No reloads the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Win_BuyBetterWeapon : MonoBehaviour 
{
    //VARIABLE DECLARATIONS
    
    public GameObject[]   		buyWeaponMenu;
    
    public UILabel				weaponNameLabel;
    
    [System.Serializable]
    public class WeaponIcon
    {
        public string		name;
        public GameObject	sprite;
    }
    public WeaponIcon[]			weapons;
    
    public GameObject           yesButton;
    public GameObject           noButton;
    
    public GameObject			shopLoaderPrefab;
    
    public int                  mainMenuLevelID;
    
    private int                 _weaponRandom;
    
    void Start()
    {
        // Calling HideMenu here also removes handlers that were never added, which C# delegate
        // removal treats as a no-op.
        HideMenu();
    }
    
    public void ShowMenu()
    {
	    foreach(WeaponIcon weapon in weapons)
	    {
	        weapon.sprite.SetActive(false);
	    }
	    // The int overload excludes the upper bound, so with three entries the index is 0, 1 or 2.
	    // weapons must hold at least one entry.
	    _weaponRandom = Random.Range(0, weapons.Length);
	    weapons[_weaponRandom].sprite.SetActive(true);
	    weaponNameLabel.text = weapons[_weaponRandom].name;
	    
	    foreach(GameObject go in buyWeaponMenu)
	    {
	        go.SetActive(true);
	    }
		
		UIEventListener.Get(yesButton).onClick += YesPressed;
		UIEventListener.Get(noButton).onClick += NoPressed;
    }
    
    public void HideMenu()
    {
        foreach(GameObject go in buyWeaponMenu)
	    {
	        go.SetActive(false);
		    
	    }
		
		UIEventListener.Get(yesButton).onClick -= YesPressed;
		UIEventListener.Get(noButton).onClick -= NoPressed;
    }
	
	void YesPressed(GameObject go)
	{
		GameObject shopLoader = Instantiate(shopLoaderPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// The loader receives the chosen index plus two, so index 0 gives 2.
		shopLoader.GetComponent<GUI_GoToShop>().LoadedWeapon = _weaponRandom + 2;
		
		
	    SendStatistics("spawn event " + Level_Manager.Instance.ActiveSpawnEventID.ToString(), " go to shop weapon " + weapons[_weaponRandom].name);
	    HideMenu();
		Application.LoadLevel(mainMenuLevelID);
	}
	
	void NoPressed(GameObject go)
	{
		Level_Manager.Instance.OnLoadLevel();
		HideMenu();
        GUI_FadePlane.Instance.HideGUI();
	}
	
	void SendStatistics(string key, string value)
    {
        Dictionary<string, string> level = new Dictionary<string, string>();
        level.Add(key, value);
    }
}
