/*
 * Lays out the store screen's GUITextures sized from the screen width, starts Google Play in-app
 * billing, and queries inventory for the three product IDs so earlier purchases are restored. Each
 * frame, a tap goes to buttonsClickFunction, which starts at most one purchase at a time, guarded
 * by purchasePending. Purchase and inventory results write unlock flags to PlayerPrefs. checkLocks
 * then hides every buy button whose unlock is already recorded. Billing handlers are attached to
 * the static GoogleIABManager events in Start and detached in OnDestroy.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class StoreScript : MonoBehaviour {

    GUITexture storebg;
    GUITexture noaddimg, bowunlockimg, levelunlockimg;
    GUITexture buyNoAds, buyAllBows, buyAllBowsLevels;
    GUITexture homebtn, moregamesbtn;
    /// <summary>
    /// purchasePending is set when a purchase starts and cleared by both the success and the
    /// failure handler, so a second purchase cannot begin while one is in flight.
    /// </summary>
    bool purchasePending, mgamesclicked;

	// Use this for initialization
	void Start () {
        storebg = GameObject.Find("storebg").guiTexture;
        // transform.position is in viewport fractions and pixelInset in pixels, so the background
        // starts at the bottom-left corner and fills the whole screen at depth 0.
        storebg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        storebg.transform.position = new Vector3(0, 0, 0);

        noaddimg = GameObject.Find("noadd").guiTexture;
        // Both dimensions come from Screen.width, so the card keeps its aspect on any screen; on a
        // 1280-pixel-wide screen it is 268.8 by 320 pixels, drawn above the background because z
        // is 1.
        noaddimg.pixelInset = new Rect(0, 0, Screen.width * 0.21f, Screen.width * 0.25f);
        noaddimg.transform.position = new Vector3(0.18f, 0.24f,1);

        bowunlockimg = GameObject.Find("unlockbows").guiTexture;
        bowunlockimg.pixelInset = new Rect(0, 0, Screen.width * 0.21f, Screen.width * 0.25f);
        bowunlockimg.transform.position = new Vector3(0.421f, 0.24f, 1);

        levelunlockimg = GameObject.Find("levelunlock").guiTexture;
        levelunlockimg.pixelInset = new Rect(0, 0, Screen.width * 0.21f, Screen.width * 0.25f);
        levelunlockimg.transform.position = new Vector3(0.650f, 0.24f, 1);

        buyNoAds = GameObject.Find("buyNoAds").guiTexture;
        // The three buy buttons are 0.13 by 0.04 of the screen width and sit at y 0.2, just under
        // their cards at y 0.24.
        buyNoAds.pixelInset = new Rect(0, 0, Screen.width * 0.13f, Screen.width * 0.04f);
        buyNoAds.transform.position = new Vector3(0.221f, 0.2f, 1);

        buyAllBows = GameObject.Find("buyAllBows").guiTexture;
        buyAllBows.pixelInset = new Rect(0, 0, Screen.width * 0.13f, Screen.width * 0.04f);
        buyAllBows.transform.position = new Vector3(0.46f, 0.2f, 1);

        buyAllBowsLevels = GameObject.Find("buyAllBowsLevels").guiTexture;
        buyAllBowsLevels.pixelInset = new Rect(0, 0, Screen.width * 0.13f, Screen.width * 0.04f);
        buyAllBowsLevels.transform.position = new Vector3(0.69f, 0.2f, 1);

        homebtn = GameObject.Find("homebtn").guiTexture;
        homebtn.pixelInset = new Rect(0, 0, Screen.width * 0.09f, Screen.width * 0.09f);
        homebtn.transform.position = new Vector3(0.42f, 0.0f, 1);

        moregamesbtn = GameObject.Find("moregames_btn").guiTexture;
        moregamesbtn.pixelInset = new Rect(0, 0, Screen.width * 0.08f, Screen.width * 0.08f);
        moregamesbtn.transform.position = new Vector3(0.52f, 0.010f, 1);

        // Running checkLocks here hides buttons for unlocks already saved in PlayerPrefs straight
        // away, without waiting for the billing query.
        checkLocks();

        //		ANDROID
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// Billing has to be initialised before queryInventory or purchaseProduct is called.
		GoogleIAB.init( key );
		
		// Handlers are attached before the inventory query is sent, so its result event finds them
		// subscribed.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

        purchasePending = false;

        string[] skus = new string[] {"com.calvivia.archery3d.noads", "com.calvivia.archery3d.unlockallbows","com.calvivia.archery3d.unlockallbowsandlevels"};
				// The inventory result reports the products already owned, and
				// queryInventorySucceededEvent writes their unlocks back into PlayerPrefs.
				GoogleIAB.queryInventory( skus );
	}

    void OnDestroy()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
    }

    /// <summary>
    /// For example, after the bundle purchase archerylocks is 15 and all five bow flags are 1, so
    /// the bundle button is hidden, and so is buyAllBows, because 15 &gt;= 12. buyAllBows depends
    /// only on archerylocks, not on the bow flags.
    /// </summary>
    void checkLocks()
    {
        // The buyNoAds test is Unity's existence check on the component reference.
        if (PlayerPrefs.GetString(gameEnum.NoAds) == "true" && buyNoAds)
        {
            buyNoAds.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("archerylocks") >= 12)
        {
            buyAllBows.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("archerylocks") >= 15 && PlayerPrefs.GetInt("bow2buy") == 1 && PlayerPrefs.GetInt("bow3buy") == 1 && PlayerPrefs.GetInt("bow4buy") == 1 && PlayerPrefs.GetInt("bow5buy") == 1 && PlayerPrefs.GetInt("bow6buy") == 1)
        {
            buyAllBowsLevels.gameObject.SetActive(false);
        }
    }

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {        
        purchasePending = false;

        // The product ID is compared against each of the three IDs in turn; a purchase matches at
        // most one branch.
        if (purchase.productId == "com.calvivia.archery3d.noads")
        {
            PlayerPrefs.SetString(gameEnum.NoAds, "true");
            buyNoAds.gameObject.SetActive(false);
        }

        if (purchase.productId == "com.calvivia.archery3d.unlockallbows")
        {
            PlayerPrefs.SetInt("bow2buy", 1);
            PlayerPrefs.SetInt("bow3buy", 1);
            PlayerPrefs.SetInt("bow4buy", 1);
            PlayerPrefs.SetInt("bow5buy", 1);
            PlayerPrefs.SetInt("bow6buy", 1);
            buyAllBows.gameObject.SetActive(false);
        }

        if (purchase.productId == "com.calvivia.archery3d.unlockallbowsandlevels")
        {
            // The bundle writes exactly the values that checkLocks tests for its button:
            // archerylocks 15 and bow2buy through bow6buy set to 1.
            PlayerPrefs.SetInt("archerylocks", 15);
            PlayerPrefs.SetInt("bow2buy", 1);
            PlayerPrefs.SetInt("bow3buy", 1);
            PlayerPrefs.SetInt("bow4buy", 1);
            PlayerPrefs.SetInt("bow5buy", 1);
            PlayerPrefs.SetInt("bow6buy", 1);
            buyAllBowsLevels.gameObject.SetActive(false);
        }

        // Calling checkLocks again hides buttons that the branch above did not touch, such as
        // buyAllBows after the bundle, since 15 >= 12.
        checkLocks();

        
		
	}

	/// <summary>
	/// Clearing purchasePending lets the user try again. The inventory is queried again so that any
	/// product the store already records as owned is still unlocked.
	/// </summary>
	private void purchaseFailedEvent( string error )
    {
        purchasePending = false;
        string[] skus = new string[] { "com.calvivia.archery3d.noads", "com.calvivia.archery3d.unlockallbows","com.calvivia.archery3d.unlockallbowsandlevels"};
        GoogleIAB.queryInventory(skus);
	}

	private void queryInventoryFailedEvent( string error )
    {
		
	}

    /// <summary>
    /// Each owned product gets the same PlayerPrefs writes as a new purchase. The no-ads and bundle
    /// buttons are hidden later by the checkLocks call after the loop.
    /// </summary>
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        foreach (var purchase in purchases)
        {
            if (purchase.productId == "com.calvivia.archery3d.noads")
            {
                PlayerPrefs.SetString(gameEnum.NoAds, "true");
            }

            if (purchase.productId == "com.calvivia.archery3d.unlockallbows")
            {
                PlayerPrefs.SetInt("bow2buy", 1);
                PlayerPrefs.SetInt("bow3buy", 1);
                PlayerPrefs.SetInt("bow4buy", 1);
                PlayerPrefs.SetInt("bow5buy", 1);
                PlayerPrefs.SetInt("bow6buy", 1);
                buyAllBows.gameObject.SetActive(false);
            }

            if (purchase.productId == "com.calvivia.archery3d.unlockallbowsandlevels")
            {
                PlayerPrefs.SetInt("archerylocks", 15);
                PlayerPrefs.SetInt("bow2buy", 1);
                PlayerPrefs.SetInt("bow3buy", 1);
                PlayerPrefs.SetInt("bow4buy", 1);
                PlayerPrefs.SetInt("bow5buy", 1);
                PlayerPrefs.SetInt("bow6buy", 1);
            }
        }

        checkLocks();
       
    }

    void buttonsClickFunction(Vector2 position)
    {

        if (homebtn.GetScreenRect().Contains(Input.mousePosition))
        {
            Application.LoadLevelAsync("menupage"); 
        }

        // Each buy button needs the tap inside its rect, no pending purchase, and the button still
        // active. Because purchasePending is set on the first match, the later checks in the same
        // tap cannot start a second purchase.
        if (buyNoAds.GetScreenRect().Contains(position) && !purchasePending && buyNoAds.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.calvivia.archery3d.noads", "payload that gets stored and returned");
            purchasePending = true;
        }

        if (buyAllBows.GetScreenRect().Contains(position ) && !purchasePending && buyAllBows.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.calvivia.archery3d.unlockallbows", "payload that gets stored and returned");
            purchasePending = true;
        
        }
        
        if (buyAllBowsLevels.GetScreenRect().Contains(position ) && !purchasePending && buyAllBowsLevels.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.calvivia.archery3d.unlockallbowsandlevels", "payload that gets stored and returned");
            purchasePending = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButtonDown(0))
        {
            // Taps are handled only while BribeviaMoreGames.showWebView is false.
            if(!BribeviaMoreGames.showWebView)
                   buttonsClickFunction(Input.mousePosition);
        }
	}
}
