/*
 * Survives a scene change so that, once the main menu scene loads, the shop opens with a weapon
 * already selected. When the scene mainMenuID loads, OnLevelWasLoaded starts LoadShop. LoadShop
 * polls each frame for the MainMenu_Menu_Shop component, clicks it, and waits one frame. It then
 * clicks the weapon button at the index set through LoadedWeapon and destroys this object a second
 * later.
 */
using UnityEngine;
using System.Collections;

public class GUI_GoToShop : MonoBehaviour 
{
	// Variables *******************************************************
	
	public int mainMenuID = 1;
	private int _loadedWeapon = 0;
	
	// Getter & Setter *************************************************
	
	public int LoadedWeapon
	{
		set { this._loadedWeapon = value; }
	}
	
	// Methods *********************************************************
	
	void Start()
	{
		// Without this, the object would be destroyed along with its own scene and would never see
		// the main menu load.
		DontDestroyOnLoad(this.gameObject);
		Debug.Log("GUI_GoToShop: Loaded level: " + Application.loadedLevel);
	}
	
	private void OnLevelWasLoaded(int level)
	{
		if(level == this.mainMenuID)
			this.StartCoroutine(this.LoadShop());
	}
	
	private IEnumerator LoadShop()
	{
		// wait for the script to be prepared for load
		MainMenu_Menu_Shop shopScript = null;
		
		// wait a little bit until its sure that the level is loaded completely
		yield return null;
		
		// Polls once per frame, so the coroutine keeps waiting for as long as no shop script
		// exists.
		while(shopScript == null)
		{
			shopScript = this.GetShopScript();
			yield return null;
		}
		
		// show shop
		shopScript.OnClick();
		MainMenu_Shop_Menu shopMenu = shopScript.shopMenu;
		
		// wait for one frame to let shopScript initialize itself (awake, start)
		yield return null;
		
		// select weapon in shop
		shopMenu.weaponButtons[this._loadedWeapon].OnClick();
		
		// destroy object
		Destroy(this.gameObject, 1f);
	}
	
	private MainMenu_Menu_Shop GetShopScript()
	{
		MainMenu_Menu_Shop temp = (MainMenu_Menu_Shop) FindObjectOfType(typeof(MainMenu_Menu_Shop));
		if(temp == null)
			return null;
		return temp.gameObject.GetComponent<MainMenu_Menu_Shop>();
	}
}
