/*
 * Billing stand-in (the Soomla store and the phone's market cannot be had here). Initialize keeps
 * the catalog. BuyItem of a market pack starts a purchase that the market answers unpaid, so it is
 * cancelled; only a test can set marketPays, and then the purchase goes through: the market's
 * token, the pack's amount added to its currency's balance, and the item purchased.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogError(string tag, string message)
		{
			Debug.LogError(tag + " " + message);
		}
	}
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem
	{
		public string ItemId;

		/// <summary>
		/// Name and description are dropped in this stub and only the item id is kept, unlike
		/// Soomla's items, which keep all three.
		/// </summary>
		protected VirtualItem(string name, string description, string itemId)
		{
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
		{
		}
	}

	public abstract class PurchaseType
	{
	}

	public class MarketItem
	{
		public double Price;
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		/// <summary>
		/// The product id is ignored here; only the price is kept.
		/// </summary>
		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem { Price = price };
		}
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		public PurchaseWithVirtualItem(string itemId, int amount)
		{
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class EquippableVG : LifetimeVG
	{
		public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class UpgradeVG : LifetimeVG
	{
		public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCategory
	{
		public VirtualCategory(string name, List<string> goodItemIds)
		{
		}
	}

	public static class StoreEvents
	{
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketRefund, OnMarketPurchaseStarted, OnItemPurchaseStarted, OnMarketPurchaseCancelled;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<EquippableVG> OnGoodEquipped, OnGoodUnEquipped;
		public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static event Action OnBillingSupported, OnBillingNotSupported, OnRestoreTransactionsStarted, OnSoomlaStoreInitialized, OnIabServiceStarted, OnIabServiceStopped;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action<int> OnUnexpectedStoreError;
		public static event Action<bool> OnRestoreTransactionsFinished;

		internal static void Initialized()
		{
			OnSoomlaStoreInitialized();
		}

		internal static void Purchase(VirtualCurrencyPack pack, VirtualCurrency currency, int balance)
		{
			OnMarketPurchaseStarted(pack);
			if (!StoreInventory.marketPays)
			{
				OnMarketPurchaseCancelled(pack);
				return;
			}
			OnMarketPurchase(pack, string.Empty, new Dictionary<string, string> { { "purchaseToken", Guid.NewGuid().ToString("N") } });
			OnCurrencyBalanceChanged(currency, balance, pack.CurrencyAmount);
			OnItemPurchased(pack, string.Empty);
		}
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			StoreEvents.Initialized();
		}
	}

	public static class StoreInventory
	{
		public static bool marketPays;
		static Dictionary<string, int> balances = new Dictionary<string, int>();

		public static void BuyItem(string itemId)
		{
			// Only currency packs can be bought in this stub, and balances live in this
			// dictionary, starting at zero each run and never saved, unlike Soomla, which keeps
			// balances in its local storage.
			VirtualCurrencyPack pack = Array.Find(SoomlaStore.assets.GetCurrencyPacks(), p => p.ItemId == itemId);
			VirtualCurrency currency = Array.Find(SoomlaStore.assets.GetCurrencies(), c => c.ItemId == pack.CurrencyItemId);
			int balance;
			balances.TryGetValue(currency.ItemId, out balance);
			if (marketPays)
				balances[currency.ItemId] = balance += pack.CurrencyAmount;
			StoreEvents.Purchase(pack, currency, balance);
		}
	}
}
