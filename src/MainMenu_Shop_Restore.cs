using UnityEngine;

public class MainMenu_Shop_Restore : MonoBehaviour {
	public delegate void EventHandler();
	// an event adder that will be called when the button is pressed
	public event EventHandler onRestorePurchases;
	
	private static MainMenu_Shop_Restore _instance;
	private UIButton _button;
	public static MainMenu_Shop_Restore Instance { get { return _instance; } }
	public UIButton Button { get { return _button; } }
	
	void Awake () {
		_instance = this;
		_button = this.GetComponent<UIButton>();
	}
	
	void OnClick () {
		// Queries all SKUs in all of our buy buttons
		string[] skuArray = new string[ MainMenu_Purchase.Instance.StoreItems.Count ];
		for ( int i = 0; i < skuArray.Length; i++ ) {
			skuArray[i] = MainMenu_Purchase.Instance.StoreItems[i].GetProductID();
		}
		
		// fires all button events
		OnRestorePurchases();
		
		GoogleIAB.queryInventory( skuArray );
		
		MainMenu_Purchase.Instance.ShowRestoreInProgress();
		_button.isEnabled = false; // disables the button to test restore purchases ( dont let them press it twice )
	}
	
	// validates the event and invokes it
	void OnRestorePurchases () {
		if ( onRestorePurchases != null ) {
			onRestorePurchases();
		}
	}
}
