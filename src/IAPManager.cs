//
// IAP MANAGER
//
// Manage payments on multiple devices
//


using Prime31;
using UnityEngine;

/// <summary>
/// Handles in-app purchases through the Prime31 IAP wrappers: Start initialises the store, and
/// purchase, restore and Google Play inventory results all end in the same unlock steps for the pro
/// product. Unlocking stores a PlayerPrefs flag, sets _GameManager.slidoPro, hides the purchase
/// button through mainMenu and sends an analytics event. The first entry of androidSkus and of
/// iosProductIds is treated as that pro product.
/// </summary>
public class IAPManager : MonoBehaviour
{
	public string appKeyAndroid = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	public string[] androidSkus;
	public string[] iosProductIds;
	
	public MainMenu mainMenu;
	
	void Start() 
	{
		InitIAP();
	}
	
	void OnEnable()
	{
		// Each purchase already owned in the Google Play inventory is checked; a match to the pro
		// product id re-applies the unlock as a restore.
		GoogleIABManager.queryInventorySucceededEvent += ( purchases, skus ) => 
		{
			Debug.Log( "<---------Request succes" );
		
			foreach ( var p in purchases )
			{
				if(p.productId == "com.pellelix.slido_pro")
				{
					PlayerPrefs.SetInt("com.pellelix.slido_pro",1);
					_GameManager.slidoPro = true;
					mainMenu.DisableIAPButton();
					Analytics.gua.sendEventHit("SlidoPro","Restored");
				}
			}
		};
	}
	
	public void InitIAP () 
	{
		IAP.init( appKeyAndroid );
		// The inventory is queried only while the stored flag is 0, so once unlocked no further
		// query runs.
		if (PlayerPrefs.GetInt ("com.pellelix.slido_pro", 0) == 0)
			{
			GoogleIAB.queryInventory( androidSkus );
			Debug.Log( "<---------Start request" );
		}
	}
	
	public void RequestProducts()
	{
		IAP.requestProductData( iosProductIds,androidSkus, productList => 
		{
			Debug.Log( "Product list received" );
			Prime31.Utils.logObject( productList );
		} );
	}
	
	public void RestoreProductsIOS () 
	{
		IAP.restoreCompletedTransactions( productId => 
		{
			Debug.Log( "restored purchased product: " + productId );
			
			// Both arrays need at least one element, or indexing [0] throws inside the callback.
			if(productId==androidSkus[0] || productId==iosProductIds[0])
			{
				PlayerPrefs.SetInt("com.pellelix.slido_pro",1);
				_GameManager.slidoPro = true;
				mainMenu.DisableIAPButton();
				Analytics.gua.sendEventHit("SlidoPro","Restored");
			}
		} );
	}
	
	// make a purchase
	public void PurchaseConsumbleProduct( string productId )
	{
		// Consumable purchases are only logged; nothing is granted here.
		IAP.purchaseConsumableProduct( productId, didSucceed =>
		{
			Debug.Log( "purchasing consumble product " + productId + " result: " + didSucceed );
		});
	}
	
	public void PurchaseNonConsumbleProduct( string productId )
	{
		IAP.purchaseNonconsumableProduct( productId, didSucceed =>
		{
			Debug.Log( "purchasing non consumble product " + productId + " result: " + didSucceed );
			
			if(productId==androidSkus[0] || productId==iosProductIds[0])
			{
				if(didSucceed)
				{
					PlayerPrefs.SetInt("com.pellelix.slido_pro",1);
					_GameManager.slidoPro = true;
					mainMenu.DisableIAPButton();
					Analytics.gua.sendEventHit("SlidoPro","Bought");
				}
			}
			
		});
	}
}
