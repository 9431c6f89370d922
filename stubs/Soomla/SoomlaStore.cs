// Plain stand-in for the Soomla store, written for this project. SoomlaStore.Initialize keeps the assets and
// raises OnSoomlaStoreInitialized. StoreInventory.BuyItem finds the item among the assets (an unknown id throws),
// starts the market purchase and answers it unpaid: OnMarketPurchaseCancelled, nothing credited.
// Nothing here raises OnItemPurchased.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store {

	public static class SoomlaStore {
		public static IStoreAssets Assets;

		public static void Initialize(IStoreAssets storeAssets) {
			Assets = storeAssets;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}
	}

	public static class StoreInventory {
		public static void BuyItem(string itemId) {
			PurchasableVirtualItem item = ((IEnumerable<PurchasableVirtualItem>)SoomlaStore.Assets.GetCurrencyPacks())
				.Concat(SoomlaStore.Assets.GetGoods()).FirstOrDefault(p => p.ItemId == itemId);
			if (item == null) {
				throw new KeyNotFoundException("Soomla: no store item with itemId " + itemId);
			}
			Debug.Log("Soomla: market purchase of " + itemId + " started, answered unpaid");
			StoreEvents.OnMarketPurchaseStarted?.Invoke(item);
			StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
		}
	}
}
