using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Store purchases through the billing plug-in. A product the billing reports as bought (by a
/// purchase or a restore) has its PlayerPrefs flag set to "true", which the scenes read to refresh
/// their grids, and each of its items is unlocked in GameManager and saved under its ValidateItem
/// key, so it stays unlocked at the next launch.
/// </summary>
public class InAppPurchases : Singleton<InAppPurchases> {

	public const string PRODUCT_PREFIX = "com.cyvarel.fairy.princess.";
	public const string ALL_ITEMS = PRODUCT_PREFIX + "allitems";
	public const string ADS_FREE = PRODUCT_PREFIX + "adsfree";

	// Each category product and where its items live. Handbag has no GameManager list, so its
	// items come from the catalogue and only their keys are saved.
	static readonly Dictionary<string, Func<GameManager, LockUnlockItems[]>> categoryItems = new Dictionary<string, Func<GameManager, LockUnlockItems[]>> {
		{ PRODUCT_PREFIX + "bracelet", gm => gm.braceletList },
		{ PRODUCT_PREFIX + "dress", gm => gm.dressList },
		{ PRODUCT_PREFIX + "necklace", gm => gm.necklaceList },
		{ PRODUCT_PREFIX + "tiara", gm => gm.tiaraList },
		{ PRODUCT_PREFIX + "wand", gm => gm.wandList },
		{ PRODUCT_PREFIX + "shoes", gm => gm.shoesList },
		{ PRODUCT_PREFIX + "blushon", gm => gm.blushOnList },
		{ PRODUCT_PREFIX + "eyemakeup", gm => gm.eyeMakeupList },
		{ PRODUCT_PREFIX + "lipstick", gm => gm.lipStickList },
		{ PRODUCT_PREFIX + "hairs", gm => gm.hairsList },
		{ PRODUCT_PREFIX + "character", gm => gm.characterList },
		{ PRODUCT_PREFIX + "handbag", gm => (LockUnlockItems[])DataProvider.getHandbagData().ToArray(typeof(LockUnlockItems)) },
	};

	// The billing events are static, so they are subscribed once for the whole run.
	static bool listening;

	public void purchaseDressItems () { purchase("dress"); }
	public void purchaseBraceletItems () { purchase("bracelet"); }
	public void purchaseShoesItems () { purchase("shoes"); }
	public void purchaseHandBagItems () { purchase("handbag"); }
	public void purchaseNecklaceItems () { purchase("necklace"); }
	public void purchaseTiaraItems () { purchase("tiara"); }
	public void purchaseWandItems () { purchase("wand"); }
	public void purchaseBlushonItems () { purchase("blushon"); }
	public void purchaseLipStickItems () { purchase("lipstick"); }
	public void purchaseHairsItems () { purchase("hairs"); }
	public void purchaseCharacterItems () { purchase("character"); }
	public void purchaseEyeMakeUpItems () { purchase("eyemakeup"); }
	public void purchaseAllItems () { purchase("allitems"); }
	public void purchaseAdsFree () { purchase("adsfree"); }

	/// <summary>
	/// Asks the billing which products are owned; each one found is unlocked as if just bought.
	/// </summary>
	public void restorePurchases () {
		listen();
		Debug.Log("InAppPurchases: restoring purchases");
		List<string> products = new List<string>(categoryItems.Keys);
		products.Add(ALL_ITEMS);
		products.Add(ADS_FREE);
		GoogleIAB.queryInventory(products.ToArray());
	}

	void purchase (string product) {
		listen();
		Debug.Log("InAppPurchases: purchasing " + PRODUCT_PREFIX + product);
		GoogleIAB.purchaseProduct(PRODUCT_PREFIX + product);
	}

	static void listen () {
		if (listening)
			return;
		listening = true;
		GoogleIABManager.purchaseSucceededEvent += onProductBought;
		GoogleIABManager.purchaseFailedEvent += onPurchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent += onInventoryRestored;
	}

	static void onPurchaseFailed (string productId, string reason) {
		Debug.Log("InAppPurchases: purchase of " + productId + " failed: " + reason);
	}

	static void onInventoryRestored (List<string> owned) {
		if (owned.Count == 0)
			Debug.Log("InAppPurchases: nothing to restore");
		foreach (string productId in owned)
			onProductBought(productId);
	}

	static void onProductBought (string productId) {
		if (productId == ALL_ITEMS)
			unlockAllItems();
		else if (productId == ADS_FREE)
			Debug.Log("InAppPurchases: ads removed");
		else if (categoryItems.ContainsKey(productId))
			unlockCategory(productId);
		else {
			Debug.Log("InAppPurchases: unknown product " + productId);
			return;
		}
		// The flag is what the scenes (and AdsManager, for ads-free) read.
		PlayerPrefs.SetString(productId, "true");
		PlayerPrefs.Save();
		Debug.Log("InAppPurchases: bought " + productId);
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, Constants.GA_ACTION_TYPE_INAPP_PURCHASE, productId, 1);
	}

	static void unlockAllItems () {
		foreach (string productId in categoryItems.Keys) {
			unlockCategory(productId);
			PlayerPrefs.SetString(productId, "true");
		}
	}

	static void unlockCategory (string productId) {
		LockUnlockItems[] items = categoryItems[productId](GameManager.Instance);
		if (items == null)
			return;
		foreach (LockUnlockItems item in items) {
			item.isLocked = false;
			PlayerPrefs.SetString(item.name + "_" + item.imageName, "True");
		}
	}
}
