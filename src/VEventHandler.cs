/*
 * Connects Soomla Store events to the shop screen. The constructor subscribes handlers to the
 * static StoreEvents, and most handlers only log through ShopDialog.ShowMessage. Four handlers
 * act. A finished market purchase forwards its purchase token and item id to SendTokenToServer, a
 * cancelled purchase or an unexpected store error calls PurchaseError, and a currency balance
 * change reports the added amount to PurchaseSuccessful. Those calls look the dialog up by the
 * object name ShopDialog, so that object must be active when the event fires.
 */
using Soomla.Store;
using System.Collections.Generic;
using UnityEngine;
using Soomla;

public class VEventHandler{
	/// <summary>
	/// The subscriptions go on static events and are never removed. Building a second instance
	/// therefore makes every handler run twice per event.
	/// </summary>
	public VEventHandler() {
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;

	}
	
	public void onUnexpectedStoreError(int errorCode) {
		SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
		GameObject.Find("ShopDialog").GetComponent<ShopDialog>().PurchaseError ();
	}
	
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		ShopDialog.ShowMessage ("----onMarketPurchase");
		string purchaseToken;
		// The token is sent only when the extra map holds it. Without it the purchase is just
		// logged. The extra map itself must not be null, since TryGetValue is called on it
		// directly.
		if (extra.TryGetValue("purchaseToken", out purchaseToken)){
			//Now you have your purchase token!
			GameObject.Find("ShopDialog").GetComponent<ShopDialog>().SendTokenToServer(purchaseToken, pvi.ItemId);
		}
	}
	
	public void onMarketRefund(PurchasableVirtualItem pvi) {
		ShopDialog.ShowMessage ("----onMarketRefund");
	}
	
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		ShopDialog.ShowMessage ("----onItemPurchase");
	}
	
	public void onGoodEquipped(EquippableVG good) {
	}
	
	public void onGoodUnequipped(EquippableVG good) {
	}
	
	public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
	}
	
	public void onBillingSupported() {
		ShopDialog.ShowMessage ("----onBillingSupported");
	}
	
	public void onBillingNotSupported() {
		ShopDialog.ShowMessage ("----onBillingNotSupported");
	}
	
	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		ShopDialog.ShowMessage ("----onMarketPurchaseStarted");
	}
	
	public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
		ShopDialog.ShowMessage ("----onItemPurchaseStarted");
	}
	
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
		ShopDialog.ShowMessage ("----onMarketPurchaseCancelled");
		// A cancel reaches the player as the same PurchaseError call that an unexpected store
		// error makes.
		GameObject.Find("ShopDialog").GetComponent<ShopDialog>().PurchaseError ();
	}
	
	public void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload) {
		ShopDialog.ShowMessage ("----onMarketPurchaseDeferred");
	}
	
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		ShopDialog.ShowMessage ("----onCurrencyBalanceChanged - b: "+balance+" = add: "+amountAdded);
		// Every change to the hint currency balance lands here, not only market packs. For
		// example, buying the 49-hint pack from a balance of 10 arrives as balance 59 and
		// amountAdded 49, and 49 is passed on.
		GameObject.Find("ShopDialog").GetComponent<ShopDialog>().PurchaseSuccessful (amountAdded);
	}
	
	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
	}

	public void onRestoreTransactionsStarted() {
	}
		
	public void onRestoreTransactionsFinished(bool success) {
	}
	
	public void onVerificationStarted(PurchasableVirtualItem pvi) {
    }

	public void onSoomlaStoreInitialized() {
		ShopDialog.ShowMessage ("----onSoomlaStoreInitialized");
	}

	public void onIabServiceStarted() {
	}

	public void onIabServiceStopped() {
		}
}
