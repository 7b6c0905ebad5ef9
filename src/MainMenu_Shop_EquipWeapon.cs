/*
 * Forwards clicks to its weapon's equip logic and shows either an enabled 'equip' button or a
 * disabled 'equipped' one, each with its own label color.
 */
using UnityEngine;

public class MainMenu_Shop_EquipWeapon : MonoBehaviour {
	public MainMenu_Shop_Weapon weapon;
	public UILabel buttonLabel;
	public Color defaultLabelColor;
	public Color equipedLabelColor;
	public UIButton button;
	 
	void OnClick () {
		weapon.EquipWeapon();
	}
	
	public void SetEquiped( bool equiped ) {
		if ( equiped ) {
			buttonLabel.text = "equipped";
			button.isEnabled = false;
			buttonLabel.color = equipedLabelColor;
		}
		else {
			buttonLabel.text = "equip";
			button.isEnabled = true;
			buttonLabel.color = defaultLabelColor;
		}
	}
}
