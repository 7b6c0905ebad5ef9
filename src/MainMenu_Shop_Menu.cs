/*
 * Runs the weapon shop: each weapon button selects which weapon panel is shown, and equipping
 * recolors every button label. Both reactions come through events subscribed at the end of Start,
 * and the equipped and unlocked flags live in PlayerPrefs.
 */
using UnityEngine;

public class MainMenu_Shop_Menu : MonoBehaviour {
	public GameObject[] shopParents;
	public MainMenu_Shop_WeaponButton[] weaponButtons;
	private MainMenu_Shop_Weapon _activeWeapon;
	
	void Start () {
		HideMenu();
		//the default weapon is unlocked for the first time a player opens the shop
		if ( !PlayerPrefs.HasKey( "unlocked_weapon_id0" ) ) {
			PlayerPrefs.SetInt( "unlocked_weapon_id0", 1 );
			PlayerPrefs.Save();
		}
		// GetInt gives 0 when the key is absent, so the first weapon is shown until another is
		// equipped; the stored ID is used as an array index.
		_activeWeapon = weaponButtons[PlayerPrefs.GetInt("equiped_weapon_id")].weapon;
		
		foreach ( MainMenu_Shop_WeaponButton item in weaponButtons ) {
			item.ResetButton();
			item.weapon.ResetTween();
		}
		
		// Runs before the handlers are added below, so it only colors the first button as selected
		// and does not change the shown weapon.
		weaponButtons[0].OnClick();
		_activeWeapon.PlayTween();
		
		foreach ( MainMenu_Shop_WeaponButton item in weaponButtons ) {
			// assign events
			item.onButtonClick += WeaponButtonClicked;
			item.weapon.onEquipWeapon += SetEquiped;
		}
	}
	
	public void HideMenu () {
		foreach ( MainMenu_Shop_WeaponButton item in weaponButtons ) {
			item.weapon.weaponParent.SetActive( false );
		}
		
		foreach ( GameObject item in shopParents ) {
			item.SetActiveRecursively ( false );
		}
	}
	
	public void ShowMenu () {
		foreach ( GameObject item in shopParents ) {
			item.SetActiveRecursively ( true );
		}
		
		_activeWeapon.weaponParent.SetActive( true );
		_activeWeapon.SetButtons();
	}
	
	void WeaponButtonClicked ( MainMenu_Shop_Weapon weapon ) {
		_activeWeapon.weaponParent.SetActive ( false );
		_activeWeapon.ResetTween ();
		
		foreach ( MainMenu_Shop_WeaponButton item in weaponButtons ) {
			item.ResetButton();
		}
		
		_activeWeapon = weapon;
		_activeWeapon.weaponParent.SetActive( true );
		_activeWeapon.SetButtons();
		_activeWeapon.PlayTween();
	}
	
	/// <summary>
	/// Colors each button by two facts: whether its weapon is the one just equipped, and whether it
	/// is the one being shown.
	/// </summary>
	void SetEquiped( MainMenu_Shop_Weapon weapon ) {
		foreach ( MainMenu_Shop_WeaponButton item in weaponButtons ) {
			if ( item.weapon == weapon ) {
				if ( item.weapon == _activeWeapon ) {
					item.SetLabelColor( true );
				}
				else {
					item.SetLabelColor( false );
				}
			}
			else if ( item.weapon == _activeWeapon ) {
				item.ResetLabelColor( true );
			}
			else {
				item.ResetLabelColor( false );
			}
		}
	}
}
