/*
 * Starts the AdMob Android plugin with the publisher ID on scene start.
 */
using UnityEngine;

public class AdMobInit : MonoBehaviour
{
	public string[] androidTestDevices;
	public string adMobPID = "YOUR_ADMOB_PUBLISHER_ID";
	
	void Start()
	{
		AdMobAndroid.init(this.adMobPID);
	}
}
