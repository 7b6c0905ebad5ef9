using UnityEngine;

/// <summary>
/// Colors one weapon tab's label by whether it is selected and whether its weapon is equipped, and
/// raises onButtonClick with its weapon when clicked.
/// </summary>
public class MainMenu_Shop_WeaponButton : MonoBehaviour {
	public UILabel label;
	public MainMenu_Shop_Weapon weapon;
	public Color selectedEquipedColor = Color.yellow;
	public Color defaultEquipedColor = Color.yellow;
	public Color selectedColor = Color.white;
	public Color defaultColor = Color.gray;
	
	public delegate void EventHandler( MainMenu_Shop_Weapon weapon );
	public event EventHandler onButtonClick;
	
	void Start () {
	
	}
	
	public void OnClick () {
		// The event is raised before coloring, so the menu's handler can first reset every label
		// to its default color and this label then keeps the selected color.
		OnButtonClick ( weapon );
		
		if ( PlayerPrefs.GetInt( "equiped_weapon_id" ) == weapon.weaponID ) {
			label.color = selectedEquipedColor;
		}
		else {
			label.color = selectedColor;
		}
	}
	
	public void ResetButton () {
		if ( PlayerPrefs.GetInt( "equiped_weapon_id" ) == weapon.weaponID ) {
			label.color = defaultEquipedColor;
		}
		else {
			label.color = defaultColor;
		}
	}
	
	/// <summary>
	/// Used for the equipped weapon's button: selected picks selectedEquipedColor, otherwise
	/// defaultEquipedColor.
	/// </summary>
	public void SetLabelColor ( bool selected ) {
        if ( selected ) {
			label.color = selectedEquipedColor;
		}
		else {
			label.color = defaultEquipedColor;
		}
	}
	
	/// <summary>
	/// Used for buttons whose weapon is not the equipped one.
	/// </summary>
	public void ResetLabelColor ( bool selected ) {
        if ( selected ) {
			label.color = selectedColor;
		}
		else {
			label.color = defaultColor;
		}
	}
	
	void OnButtonClick ( MainMenu_Shop_Weapon weapon ) {
		if ( onButtonClick != null ) {
			onButtonClick( weapon );
		}
    }
}
