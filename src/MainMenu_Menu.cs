/*
 * Shows or hides every object in menuParents. At start it shows them and creates an AdMob bottom
 * banner unless the "ad_banner_disabled" key, saved after a purchase, exists.
 */
using UnityEngine;

public class MainMenu_Menu : MonoBehaviour {

	public GameObject[] menuParents;

	// Use this for initialization
	void Start () {
		ShowMenu();
		if(!PlayerPrefs.HasKey("ad_banner_disabled"))
		{
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);	
		}
	}
	
	public void HideMenu()
	{
		foreach(GameObject go in menuParents)
		{
			go.SetActiveRecursively(false);
		}
	}
	
	public void ShowMenu()
	{
		foreach(GameObject go in menuParents)
		{
			go.SetActiveRecursively(true);
		}
	}
}
