/*
 * Declares the catalog handed to Soomla Store: one hint currency, six real-money packs that each
 * credit it, four goods priced in hints, a category and a lifetime item. Every pack and good
 * refers to the currency through HINT_CURRENCY_ITEM_ID, so those id strings must stay in step. The
 * getter methods return what the store registers. Only the currency and the six packs are
 * returned; goods and categories come back as empty arrays.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;     

class VStoreAssetsImplementation : IStoreAssets {
	
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
	
	/// <summary>
	/// The currency, every pack and every good's price share this item id. Renaming it on one side
	/// breaks the link between a pack and the balance it credits.
	/// </summary>
	public const string HINT_CURRENCY_ITEM_ID = "currency_hint";

	public const string TENMUFF_PACK_PRODUCT_ID = "android.test.refunded";
	public const string FIFTYMUFF_PACK_PRODUCT_ID = "android.test.canceled";
	public const string FOURHUNDMUFF_PACK_PRODUCT_ID = "android.test.purchased";
	public const string THOUSANDMUFF_PACK_PRODUCT_ID = "2500_pack";

	/// <summary>
	/// These ids are repeated as literals in GENERAL_CATEGORY, so a change here must be made there
	/// too.
	/// </summary>
	public const string MUFFINCAKE_ITEM_ID = "fruit_cake";
	public const string PAVLOVA_ITEM_ID = "pavlova";
	public const string CHOCLATECAKE_ITEM_ID = "chocolate_cake";
	public const string CREAMCUP_ITEM_ID = "cream_cup";
	// Virtual Currencies
	public static VirtualCurrency HINT_CURRENCY = new VirtualCurrency (
		"hints",
		string.Empty,
		HINT_CURRENCY_ITEM_ID
		);
	
	// Virtual Currency Packs
	public static VirtualCurrencyPack VK009_HINTS_PACK = new VirtualCurrencyPack(
		"9 hints", // name
		"A pack of 9 hints", // description
		"vk009", // item id
		9, // number of currencies in the pack
		HINT_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket("vk009", 9990)
		);
	/// <summary>
	/// Buying a pack through the market adds its count to the hint currency. This one raises the
	/// balance by 19, which reaches the event handler's balance-changed callback as amountAdded 19.
	/// </summary>
	public static VirtualCurrencyPack VK019_HINTS_PACK = new VirtualCurrencyPack(
		"19 hints", // name
		"A pack of 19 hints", // description
		"vk019", // item id
		19, // number of currencies in the pack
		HINT_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket("vk019", 19990)
	);
	public static VirtualCurrencyPack VK049_HINTS_PACK = new VirtualCurrencyPack(
		"49 hints", // name
		"A pack of 49 hints", // description
		"vk049", // item id
		49, // number of currencies in the pack
		HINT_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket("vk049", 39990)
	);
	public static VirtualCurrencyPack VK069_HINTS_PACK = new VirtualCurrencyPack(
		"69 hints", // name
		"A pack of 69 hints", // description
		"vk069", // item id
		69, // number of currencies in the pack
		HINT_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket("vk069", 49990)
	);
	public static VirtualCurrencyPack VK199_HINTS_PACK = new VirtualCurrencyPack(
		"199 hints", // name
		"A pack of 199 hints", // description
		"vk199", // item id
		199, // number of currencies in the pack
		HINT_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket("vk199", 99990)
	);
	/// <summary>
	/// This is the largest pack. Its count, item id and market product id all follow the same
	/// pattern as the smaller packs.
	/// </summary>
	public static VirtualCurrencyPack VK699_HINTS_PACK = new VirtualCurrencyPack(
		"699 hints", // name
		"A pack of 699 hints", // description
		"vk699", // item id
		699, // number of currencies in the pack
		HINT_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket("vk699", 199990)
	);

	// Virtual Goods
	public static VirtualGood MUFFINCAKE_GOOD = new SingleUseVG(
		"Fruit Cake", 
		"Customers buy a double portion on each purchase of this cake",
		MUFFINCAKE_ITEM_ID,
		new PurchaseWithVirtualItem(HINT_CURRENCY_ITEM_ID, 225)
		);
	
	/// <summary>
	/// Single-use goods are paid for in hints rather than money. Each purchase of this one takes
	/// 175 from the currency balance.
	/// </summary>
	public static VirtualGood PAVLOVA_GOOD = new SingleUseVG(
		"Pavlova",
		"Gives customers a sugar rush and they call their friends",
		PAVLOVA_ITEM_ID,
		new PurchaseWithVirtualItem(HINT_CURRENCY_ITEM_ID, 175)
		);

	public static VirtualGood CHOCLATECAKE_GOOD = new SingleUseVG(
		"Chocolate Cake",
		"A classic cake to maximize customer satisfaction",
		CHOCLATECAKE_ITEM_ID,
		new PurchaseWithVirtualItem(HINT_CURRENCY_ITEM_ID, 250)
		);

	/// <summary>
	/// At 50 hints this is the cheapest good. A balance below its price cannot pay for it.
	/// </summary>
	public static VirtualGood CREAMCUP_GOOD = new SingleUseVG(
		"Cream Cup",
		"Increase bakery reputation with this original pastry",
		CREAMCUP_ITEM_ID,
		new PurchaseWithVirtualItem(HINT_CURRENCY_ITEM_ID, 50)
		);

	// Virtual Categories
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>(new string[]{"fruit_cake", "pavlova", "chocolate_cake", "cream_cup"})
	);

	// Virtual Goods
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"No Ads", 														// name
		"No More Ads!", 												// description
		NO_ADS_LIFETIME_PRODUCT_ID, 									// item id
		new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)    // the way this virtual good is purchased
		);
	
	/// <summary>
	/// The store compares this number with the one it stored to tell that the definitions changed.
	/// Raise it whenever the catalog here is edited.
	/// </summary>
	public int GetVersion() {
		return 1;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{HINT_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {};
	}
	
	/// <summary>
	/// Returns the six packs. Each call builds a new array around the same static pack objects.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{
			VK009_HINTS_PACK,VK019_HINTS_PACK,VK049_HINTS_PACK,VK069_HINTS_PACK,VK199_HINTS_PACK,VK699_HINTS_PACK
			};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}
