/*
 * Fires Player_Manager's active weapon whenever GUI_TouchController reports a tap ending, and on
 * desktop devices also when the left mouse button is released.
 */
using UnityEngine;

public class GUI_FireButton : MonoBehaviour 
{
	public GameObject button;
	
	void Awake()
	{	
	}
	
	void Start () 
	{
		GUI_TouchController.Instance.onTapEnded += new GUI_TouchController.EventHandler(this.FireActiveWeapon);
	}
	
	void Update()
	{
		if(SystemInfo.deviceType == DeviceType.Desktop && Input.GetMouseButtonUp(0)) 	
		{
			FireActiveWeapon();
		}
	}
	
	private void FireActiveWeapon()
	{
		Player_Manager.Instance.activeWeapon.Fire();
	}
}
