/*
 * Listens to the store's events and turns completed purchases into game rewards. The constructor
 * subscribes every handler, and onItemPurchased maps each item ID to coins, gems or the no-ads
 * flag. Unexpected store errors are logged with their code, and the other handlers are subscribed
 * but do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla.Store;
using Soomla;


namespace Soomla.Store.Example {
	public class ExampleEventHandler  {
		/// <summary>
		/// Each instance adds one more subscription per event, and nothing here removes them. With
		/// two instances alive, each purchase would be credited twice.
		/// </summary>
		public ExampleEventHandler() {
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
			StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;

			StoreEvents.OnIabServiceStarted += onIabServiceStarted;
			StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		}

		public void onUnexpectedStoreError(int errorCode) { 
			SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
		}
		
		/// <summary>
		/// This handler is subscribed but empty; rewards are given in onItemPurchased instead.
		/// </summary>
		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) { 
		}
		
		public void onMarketRefund(PurchasableVirtualItem pvi) { 
		}

		
		/// <summary>
		/// Matches the item IDs declared in Mysoomla with an exact string comparison, and any other
		/// ID grants nothing. The amounts granted are set in this method; for example, pack1 adds
		/// 250 gems and 25000 coins.
		/// </summary>
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
			if(pvi.ItemId.Equals("5_gems")){
				GamePublic.addGems(5);
            }
            else if (pvi.ItemId.Equals("20_gems"))
            {
				GamePublic.addGems(20);
			}
			else if(pvi.ItemId.Equals("40_gems")){
				GamePublic.addGems(40);
			}
			else if(pvi.ItemId.Equals("100_gems")){
				GamePublic.addGems(100);
			}
			else if(pvi.ItemId.Equals("500_coins")){
				// Coin packs add the number in their ID; for example, 2000_coins adds 2000 coins.
				GamePublic.addCoins(500);
			}
			else if(pvi.ItemId.Equals("2000_coins")){
				GamePublic.addCoins(2000);
			}
			else if(pvi.ItemId.Equals("4000_coins")){
				GamePublic.addCoins(4000);
			}
			else if(pvi.ItemId.Equals("10000_coins")){
				GamePublic.addCoins(10000);
			}
			else if(pvi.ItemId.Equals("pack1")){
				GamePublic.addGems(250);
				GamePublic.addCoins(25000);
			}
			else if(pvi.ItemId.Equals("pack2")){
				GamePublic.addGems(500);
				GamePublic.addCoins(100000);
            }
            else if (pvi.ItemId.Equals("sbpack"))
            {
                // The starter pack also removes ads. It writes the same isRemoveAds tag as the
                // no_ads branch, so both paths are read the same way. isStartpacker marks the pack
                // as owned, so the end of a day stops offering it.
                GamePublic.addGems(10);
                GamePublic.addCoins(500);
                ES2.Save(true, GamePublic.sceneObjectFile + "?tag=isRemoveAds");
                ES2.Save(true, GamePublic.sceneObjectFile + "?tag=isStartpacker");
                // The live flag is set as well, so the running session sees the change without
                // reading the saved tag again.
                GamePublic.isRemoveAds = true;
            } else if(pvi.ItemId.Equals("no_ads")){
				// Uses the same saved tag and live flag as the starter pack, but adds no currency.
				ES2.Save(true,GamePublic.sceneObjectFile+"?tag=isRemoveAds");
				GamePublic.isRemoveAds = true;
			}
		}

		public void onGoodEquipped(EquippableVG good) {
		}

		public void onGoodUnequipped(EquippableVG good) {
		}

		public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
		}

		public void onBillingSupported() {
		}

		public void onBillingNotSupported() {
		}

		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
		}

		public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
		}

		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
		}

		/// <summary>
		/// The store reports balance changes here, but this handler ignores them; coins and gems
		/// are added through GamePublic instead.
		/// </summary>
		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
			
		}

		public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
			
		}

		public void onRestoreTransactionsStarted(){
		}

		/// <summary>
		/// This handler is subscribed but empty, so a finished restore triggers nothing here,
		/// whether it succeeded or not.
		/// </summary>
		public void onRestoreTransactionsFinished(bool success){
		}

		public void onSoomlaStoreInitialized(){
		}

		public void onIabServiceStarted(){
		}

		public void onIabServiceStopped(){
		}
	}
}
