/*
 * Coordinates Google Play in-app billing. Awake configures the buy buttons of every weapon and
 * level item, collects them and initialises billing with the public key. Menu buttons put items
 * into currentItems before a purchase or restore starts. The billing events, subscribed in
 * OnEnable and removed in OnDisable, unlock the items whose product id matches, remove the ad
 * banner and save "ad_banner_disabled". While a purchase or restore overlay is shown, every active
 * UIButton is disabled and queued, and the hide methods enable them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu_Purchase : MonoBehaviour {
	
	private static MainMenu_Purchase 	_instance;
	
	public GameObject 					purchaseProgressAnchor;
	public GameObject					restoreProgressAnchor;
	public StoreItem_Weapon[]			weapons;
	public StoreItem_Level[]			levels;
	
	private List<IStoreItem> 			_storeItems;
	/// <summary>
	/// Items waiting for a purchase or restore result, matched by product id.
	/// </summary>
	private List<IStoreItem> 			_currentItems;
	private Queue<IStoreItem> 			_completedItems;
	/// <summary>
	/// Shared by both overlays, so either hide method re-enables buttons disabled by either show
	/// method.
	/// </summary>
	private Queue<UIButton> 			_buttons;
	private string 						androidPubeKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	public	List<IStoreItem> currentItems
	{
		get
		{
			return _currentItems;
		}
	}
	
	public static MainMenu_Purchase Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public List<IStoreItem> StoreItems
	{
		get
		{
			return _storeItems;
		}
	}
	
	void Awake()
	{
		// Assigned in Awake so level buttons and other scripts can use Instance from Start or on
		// click.
		_instance = this;
		_storeItems = new List<IStoreItem>();
		_currentItems = new List<IStoreItem>();
		_completedItems = new Queue<IStoreItem>();
		_buttons = new Queue<UIButton>();
		
		foreach(StoreItem_Weapon weapon in weapons)
		{
			weapon.SetBuyButton();
			_storeItems.Add(weapon);
		}
		foreach(StoreItem_Level level in levels)
		{
			level.SetBuyButton();
			_storeItems.Add(level);
		}
		
		GoogleIAB.init(androidPubeKey);
	}
	
	void OnDestroy()
	{
		if(_storeItems != null)
			_storeItems.Clear();
		if(_buttons != null)
			_buttons.Clear();
	}
	
	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
    	GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
    	
    	GoogleIABManager.queryInventorySucceededEvent += RestoreSuccessful;
    	GoogleIABManager.queryInventoryFailedEvent += RestoreFailed;
	}
	
	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
    	GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
    	
    	GoogleIABManager.queryInventorySucceededEvent -= RestoreSuccessful;
    	GoogleIABManager.queryInventoryFailedEvent -= RestoreFailed;
	}
	
	void Start(){
		HidePurchaseInProgress();
		HideRestoreInProgress();
	}
	
	void PurchaseSucceededEvent(GooglePurchase purchase)
	{
		// Every pending item with the purchased id is unlocked. The banner is destroyed and the
		// flag saved, so MainMenu_Menu no longer creates it.
		foreach(IStoreItem item in _currentItems)
		{
			if(purchase.productId == item.GetProductID())
			{
				Debug.Log("purchased product: " + purchase.productId + "; t: " + Time.time);
				item.UnlockProduct();
				HidePurchaseInProgress();
				AdMobAndroid.destroyBanner();
				PlayerPrefs.SetInt("ad_banner_disabled", 1);
				PlayerPrefs.Save();
			}
		}
	}
	
	void PurchaseFailedEvent(string message)
	{
		// Only the overlay is hidden; the pending item stays in _currentItems.
		HidePurchaseInProgress();
	}
	
	void RestoreSuccessful(List<GooglePurchase> purchaseList, List<GoogleSkuInfo> skuList)
	{
		foreach(GooglePurchase purchase in purchaseList)
		{
			foreach(IStoreItem item in _currentItems)
			{
				if(purchase.productId == item.GetProductID())
				{
					Debug.Log("purchased product: " + purchase.productId + "; t: " + Time.time);
					item.UnlockProduct();
				}
			}
		}
		// Any owned purchase turns ads off, even one that matched no pending item.
		if(purchaseList.Count > 0)
		{
			AdMobAndroid.destroyBanner();
			PlayerPrefs.SetInt("ad_banner_disabled", 1);
			PlayerPrefs.Save();
		}
		
		// Both the success and failure handlers enable the restore button again.
		MainMenu_Shop_Restore.Instance.Button.isEnabled = true;
		
		// Removes every item queued in _completedItems from the pending list.
		while(_completedItems.Count > 0)
		{
			_currentItems.Remove(_completedItems.Dequeue());
		}
		
		HideRestoreInProgress();
	}
	
	void RestoreFailed(string message)
	{
		MainMenu_Shop_Restore.Instance.Button.isEnabled = true;
		while(_completedItems.Count > 0)
		{
			_currentItems.Remove(_completedItems.Dequeue());
		}
		HideRestoreInProgress();
	}
	
	public void ShowPurchaseInProgress()
	{
		purchaseProgressAnchor.SetActive(true);
		// FindObjectsOfType returns only active objects, so buttons activated later are not
		// disabled.
		UIButton[] buttons = FindObjectsOfType(typeof(UIButton)) as UIButton[];
		foreach(UIButton button in buttons)
		{
			button.isEnabled = false;
			_buttons.Enqueue(button);
		}
	}
	
	public void HidePurchaseInProgress()
	{
		purchaseProgressAnchor.SetActive(false);
		while(_buttons.Count > 0)
		{
			UIButton button = _buttons.Dequeue();
			button.isEnabled = true;
		}
		_buttons.Clear();
	}
	
	public void ShowRestoreInProgress()
	{
		restoreProgressAnchor.SetActive(true);
		UIButton[] buttons = FindObjectsOfType(typeof(UIButton)) as UIButton[];
		foreach(UIButton button in buttons)
		{
			button.isEnabled = false;
			_buttons.Enqueue(button);
		}
	}
	
	public void HideRestoreInProgress()
	{
		// Re-enables every queued button, which includes buttons queued by ShowPurchaseInProgress.
		restoreProgressAnchor.SetActive(false);
		while(_buttons.Count > 0)
		{
			UIButton button = _buttons.Dequeue();
			button.isEnabled = true;
		}
		_buttons.Clear();
	}
}
