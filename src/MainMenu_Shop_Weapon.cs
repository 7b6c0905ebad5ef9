/*
 * Holds one weapon's shop panel and uses PlayerPrefs to decide whether its buy or equip button
 * shows and whether it reads as equipped. Equipping raises onEquipWeapon for the menu, then marks
 * this button and stores the weapon ID; buying stores an unlock flag and refreshes the buttons.
 */
using UnityEngine;

public class MainMenu_Shop_Weapon : MonoBehaviour {
	public GameObject weaponParent;
	public MainMenu_Shop_EquipWeapon equipButton;
	public MainMenu_Shop_BuyWeapon buyButton;
	public TweenPosition positionTween;
	public int weaponID;
	
	public delegate void EventHandler( MainMenu_Shop_Weapon weapon );
	public event EventHandler onEquipWeapon;
	public bool Equiped { get; set; }
	
	public void EquipWeapon () {
		OnEquipWeapon( this );
		
		equipButton.SetEquiped( true );
		
		PlayerPrefs.SetInt( "equiped_weapon_id", weaponID );
		PlayerPrefs.Save();
	}
	
	public void BuyWeapon () {
		Debug.Log ( "Unlocking weapon(ID): " + weaponID + Time.time );
		// The flag key is the prefix plus the ID, so weapon 3 writes unlocked_weapon_id3 with
		// value 1, which is the value SetButtons checks.
		PlayerPrefs.SetInt( "unlocked_weapon_id" + weaponID, 1 );
		PlayerPrefs.Save();
		
		SetButtons();
	}
	
	public void SetButtons () {
		if ( PlayerPrefs.GetInt( "unlocked_weapon_id" + weaponID ) == 1 ) {
			buyButton.gameObject.SetActive( false );
			buyButton.enabled = false;
			equipButton.gameObject.SetActive( true );
			equipButton.enabled = true;
		}
		else {
			buyButton.gameObject.SetActive( true );
			buyButton.enabled = true;
			equipButton.gameObject.SetActive( false );
			equipButton.enabled = false;
		}
		
		// Only the weapon whose ID matches equiped_weapon_id shows as equipped; a missing key
		// reads as 0.
		if ( PlayerPrefs.GetInt( "equiped_weapon_id" ) == weaponID ) {
			equipButton.SetEquiped( true );
		}
		else {
			equipButton.SetEquiped( false );
		}
	}
	
	public void PlayTween () {
		positionTween.Reset();
		positionTween.enabled = true;
	}
	
	public void ResetTween () {
		positionTween.enabled = false;
	}
	
	void OnEquipWeapon ( MainMenu_Shop_Weapon weapon ) {
		if ( onEquipWeapon != null ) {
			onEquipWeapon( weapon );
		}
	}
}
