/*
 * One level button on the main menu. It is unlocked if the saved "unlocked_level_id<levelID>" flag
 * is 1 or the total stars reach starsToUnlock, which is then saved. When unlocked, it shows the
 * stars earned across the level's events and a click loads scene levelID. When locked, it shows
 * the stars still needed and a click starts a Google Play purchase. SetProductID must run first to
 * give it a product and a restore subscription.
 */
using UnityEngine;

public class MainMenu_Menu_Play : MonoBehaviour {

	public 	GameObject 		button;
	public	MainMenu_Menu	mainMenu;
	public 	int				starsToUnlock = 0;
	public 	UILabel  		buttonLabel;
	public 	UILabel  		starsLabel;
	public 	UILabel  		nameLabel;
	public 	Color			labelUnlockedColor;
	public 	Color			labelLockedColor;
	public 	UISprite		gradientSprite;
	public 	UISprite		lockSprite;
	public	UISprite		unlockedBackground;
	public	UISprite		lockedBackground;
	
	public	int				levelID;
	public 	IStoreItem 		storeItem;

	private string 				_productID;

	private bool 				_unlocked = false;
		
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, so an unsaved level starts locked.
		if(PlayerPrefs.GetInt("unlocked_level_id" + levelID) == 1)
			_unlocked = true;
		
		if(PlayerPrefs.GetInt("unlocked_level_id" + levelID) == 0)
			_unlocked = false;
		
		// With the default starsToUnlock of 0, this always unlocks.
		if(Helper_Score.GetTotalStars() >= starsToUnlock)
		{
			PlayerPrefs.SetInt("unlocked_level_id" + levelID, 1);
			PlayerPrefs.Save();
			_unlocked = true;
		}
		
		SetMenu();
	}
	
	public void SetProductID(IStoreItem item, string productID)
	{
		storeItem = item;
		_productID = productID;
		
		MainMenu_Shop_Restore.Instance.onRestorePurchases += RestoreItem;
	}
	
	public void BuyLevel()
	{
		_unlocked = true;
		Debug.Log("Unlocking level(ID): " + levelID + Time.time);

		PlayerPrefs.SetInt("unlocked_level_id"+ levelID, 1);
		PlayerPrefs.Save();
		SetMenu();
	}
	
	private void SetMenu()
	{
		if(_unlocked)
		{
			int aggregateStars = 0;
			// Sums the stars of events 0 to eventsPerLevel - 1 of this level.
			for(int i = 0; i < Helper_Score.eventsPerLevel; i++)
			{
				aggregateStars += Helper_Score.GetStars(levelID, i);
			}
			
			starsLabel.text = aggregateStars + " earned";
			starsLabel.color = labelUnlockedColor;
			buttonLabel.text = "play";
			nameLabel.color = labelUnlockedColor;
			
			gradientSprite.enabled = false;
			lockSprite.enabled 		= false;
			lockedBackground.enabled 	= false;
			unlockedBackground.enabled  = true;
		}
		else
		{
			// For example, 12 needed with 7 earned shows "5 to unlock".
			starsLabel.text = (starsToUnlock - Helper_Score.GetTotalStars()).ToString() + " to unlock";
			starsLabel.color = labelLockedColor;
			buttonLabel.text = "buy";
			nameLabel.color = labelLockedColor;
			gradientSprite.enabled = true;
			lockSprite.enabled = true;
			unlockedBackground.enabled 	= false;
			lockedBackground.enabled 	= true;
		}
	}

	void OnClick()
	{	
		if (_unlocked)
		{
			mainMenu.HideMenu();
			// levelID is also used as the scene build index.
			Application.LoadLevel(levelID);
		}
		else
		{
			GoogleIAB.purchaseProduct(_productID);
			
			// Queuing storeItem lets MainMenu_Purchase match it by product id when the purchase
			// result arrives.
			MainMenu_Purchase.Instance.currentItems.Add(storeItem);
			MainMenu_Purchase.Instance.ShowPurchaseInProgress();
		}
	}
	
	private void RestoreItem()
	{
		// Queues the item so a successful restore query can unlock it.
		MainMenu_Purchase.Instance.currentItems.Add(storeItem);
		Debug.Log(storeItem.GetProductID() + " added to restore list");
	}
	
}
