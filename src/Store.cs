/*
 * Runs the in-app purchase screen: it slides the three buy buttons and the exit button into place,
 * hides buttons for products already recorded in PlayerPrefs, and hands taps to Google Play
 * billing. Purchase and inventory results come back through static GoogleIABManager events that
 * are subscribed in Start and removed in OnDestroy. Each handler writes the unlock flags under the
 * gameEnum keys and then calls checkLocks, so button visibility always follows the saved flags.
 * The onTimeclick flag blocks a second purchase request until the pending one succeeds or fails.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
public class Store : MonoBehaviour {
	GUITexture Exit_BT, Buy1, Buy2, Buy3;
	/// <summary>
	/// True from the moment a purchase request is sent until a success or failure event resets it.
	/// </summary>
	private bool onTimeclick;
	bool mgamesclicked;
	Vector3 Exit_BTpos=new Vector3(0.02f,0.73f,2);
	Vector3 Buy1pos=new Vector3(0.17f, 0.1f, 1);
	Vector3 Buy2pos=new Vector3(0.43f, 0.1f, 1);
	Vector3 Buy3pos=new Vector3(0.72f, 0.1f, 1);


	
	
	// Use this for initialization
	void Start () 
	{
		Menu.frommenu=false;
		Exit_BT=GUIUtils.FindAndFit("Exit_BT");
		Buy1=GUIUtils.FindAndFit("Buy1");
		Buy2=GUIUtils.FindAndFit("Buy2");
		Buy3=GUIUtils.FindAndFit("Buy3");
		// Each button tweens for one second, with delays of 0.5, 0.7, 0.9 and 1 second, so they
		// arrive one after another.
		iTween.MoveTo(Buy1.gameObject,iTween.Hash("x",Buy1pos.x,"y",Buy1pos.y,"z",Buy1pos.z,"time",1,"delay",.5f));	
		iTween.MoveTo(Buy2.gameObject,iTween.Hash("x",Buy2pos.x,"y",Buy2pos.y,"z",Buy2pos.z,"time",1,"delay",.7f));	
		iTween.MoveTo(Buy3.gameObject,iTween.Hash("x",Buy3pos.x,"y",Buy3pos.y,"z",Buy3pos.z,"time",1,"delay",.9f));	
		iTween.MoveTo(Exit_BT.gameObject,iTween.Hash("x",Exit_BTpos.x,"y",Exit_BTpos.y,"z",Exit_BTpos.z,"time",1,"delay",1));	

		// Runs before the inventory query returns, so buttons already unlocked on this device are
		// hidden at once.
		checkLocks();
		string _base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// listen for purchases so we can handle the product being purchased
		GoogleIAB.init( _base64EncodedPublicKey );
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		// listen for inventory query results
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		onTimeclick=false;
		
		// The result lands in queryInventorySucceededEvent, which writes the owned products back
		// into PlayerPrefs.
		var skus = new string[] {"com.galvidor.forestdinosaurhunt.noads",   "com.galvidor.forestdinosaurhunt.unlockallguns", "com.galvidor.forestdinosaurhunt.unlockalllevelsandguns"};
		GoogleIAB.queryInventory( skus );
		
	}
	/// <summary>
	/// The GoogleIABManager events are static, so without this the handlers would keep being called
	/// on a destroyed store and its destroyed buttons.
	/// </summary>
	void OnDestroy()
	{
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}
	/// <summary>
	/// Buy3 needs every condition Buy2 needs plus LevelsUnlocked of at least 10; owning only the
	/// guns pack hides Buy2 but leaves Buy3 until ten levels are unlocked.
	/// </summary>
	void checkLocks()
	{
		if(PlayerPrefs.GetString("NoAds")=="true"&&Buy1)
			Buy1.gameObject.SetActive(false);
		if(PlayerPrefs.GetString(gameEnum.GunNumber1)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber2)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber3)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber4)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber5)=="true")
			Buy2.gameObject.SetActive(false);
		if(PlayerPrefs.GetString(gameEnum.GunNumber1)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber2)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber3)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber4)=="true"&&PlayerPrefs.GetString(gameEnum.GunNumber5)=="true"&&PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=10)
			Buy3.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The final checkLocks can hide more than the bought button: the levels-and-guns pack also
	/// sets all five gun flags, which hides Buy2 as well.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		onTimeclick=false;
		if(purchase.productId=="com.galvidor.forestdinosaurhunt.noads")
		{
			PlayerPrefs.SetString("NoAds","true");
			Buy1.gameObject.SetActive(false);
		}
		if(purchase.productId=="com.galvidor.forestdinosaurhunt.unlockallguns")
		{
			PlayerPrefs.SetString(gameEnum.GunNumber1,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber2,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber3,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber4,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber5,"true");
			Buy2.gameObject.SetActive(false);
		}
		if(purchase.productId=="com.galvidor.forestdinosaurhunt.unlockalllevelsandguns")
		{
			PlayerPrefs.SetString(gameEnum.GunNumber1,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber2,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber3,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber4,"true");
			PlayerPrefs.SetString(gameEnum.GunNumber5,"true");
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,10);
			Buy3.gameObject.SetActive(false);
		}
		checkLocks();		
	}
	private void purchaseFailedEvent( string error, int throwerror)
	{
		// Clearing the gate lets the player tap a buy button again after a cancelled or failed
		// purchase.
		onTimeclick=false;
		var skus = new string[] {"com.galvidor.forestdinosaurhunt.noads",   "com.galvidor.forestdinosaurhunt.unlockallguns",
		"com.galvidor.forestdinosaurhunt.unlockalllevelsandguns"};
	}
	private void queryInventoryFailedEvent( string error )
	{
	}
	/// <summary>
	/// Restores products owned on the account; the no-ads branch only writes the flag and leaves
	/// hiding Buy1 to the closing checkLocks call.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		foreach(GooglePurchase thispurchases in purchases)
		{
			if(thispurchases.productId=="com.galvidor.forestdinosaurhunt.noads")
			{
				PlayerPrefs.SetString("NoAds","true");
			}
			if(thispurchases.productId=="com.galvidor.forestdinosaurhunt.unlockallguns")
			{
				PlayerPrefs.SetString(gameEnum.GunNumber1,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber2,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber3,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber4,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber5,"true");
				Buy2.gameObject.SetActive(false);
			}
			if(thispurchases.productId=="com.galvidor.forestdinosaurhunt.unlockalllevelsandguns")
			{
				PlayerPrefs.SetString(gameEnum.GunNumber1,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber2,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber3,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber4,"true");
				PlayerPrefs.SetString(gameEnum.GunNumber5,"true");
				PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,10);
				Buy3.gameObject.SetActive(false);
			}
		}
		checkLocks();		
	}
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			MovingControls(Input.mousePosition);
			
		}
	}
	/// <summary>
	/// Buy buttons act only while active and with no purchase pending; once one of them matches,
	/// the others are skipped in the same call because onTimeclick is already true.
	/// </summary>
	void MovingControls(Vector2 position)
	{
		if(Exit_BT.GetScreenRect().Contains(position)&&Exit_BT.gameObject.activeInHierarchy)
		{
			Application.LoadLevel("Menu");
		}	
		if(Buy1.GetScreenRect().Contains(position)&&onTimeclick==false&&Buy1.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct("com.galvidor.forestdinosaurhunt.noads", "payload that gets stored and returned");
			onTimeclick=true;
		}
		if(Buy2.GetScreenRect().Contains(position)&&onTimeclick==false&&Buy2.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct("com.galvidor.forestdinosaurhunt.unlockallguns", "payload that gets stored and returned");
			onTimeclick=true;
		}
		if(Buy3.GetScreenRect().Contains(position)&&onTimeclick==false&&Buy3.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct("com.galvidor.forestdinosaurhunt.unlockalllevelsandguns", "payload that gets stored and returned");
			onTimeclick=true;
		}
	}	
}
