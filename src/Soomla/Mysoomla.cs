using Soomla.Store;
using UnityEngine;


namespace Soomla
{

    /// <summary>
    /// This class defines the store assets: currencies, currency packs and goods.
    /// </summary>
    public class Mysoomla : IStoreAssets
    {
        /// <summary>
        /// Product IDs must match the product entries in the app store listing exactly, or market
        /// purchases for them cannot go through.
        /// </summary>
        public const string REMOVE_ADS_ID = "com.telsavia.cooking.fever.food.hamburger.removeads";

        public const string PACK_5GEMS_ID = "com.telsavia.cooking.fever.food.hamburger.5gems2";
        public const string PACK_20GEMS_ID = "com.telsavia.cooking.fever.food.hamburger.20gems";
        public const string PACK_40GEMS_ID = "com.telsavia.cooking.fever.food.hamburger.40gems";
        public const string PACK_100GEMS_ID = "com.telsavia.cooking.fever.food.hamburger.100gems";

        public const string PACK_500coins_ID = "com.telsavia.cooking.fever.food.hamburger.500coins";
        public const string PACK_2000coins_ID = "com.telsavia.cooking.fever.food.hamburger.2000coins";
        public const string PACK_4000coins_ID = "com.telsavia.cooking.fever.food.hamburger.4000coins";
        public const string PACK_10000coins_ID = "com.telsavia.cooking.fever.food.hamburger.10000coins";

        public const string PACK1_ID = "com.telsavia.cooking.fever.food.hamburger.pack1";
        public const string PACK2_ID = "com.telsavia.cooking.fever.food.hamburger.pack2";
        public const string SB_PACK_ID = "com.telsavia.cooking.fever.food.hamburger.startpacker";

        /// <summary>
        /// Packs refer to a currency by this ID string, so it must stay equal to the ID given to
        /// the currency below.
        /// </summary>
        public const string COIN_CURRENCY_ITEM_ID = "coin_currency";
        public const string GEM_CURRENCY_ITEM_ID = "gem_currency";
        /** Virtual Currencies **/

        public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
             "coin",					// Name
             string.Empty,							// Description
             COIN_CURRENCY_ITEM_ID				    // Item ID
         );

        /// <summary>
        /// Gem packs point at this currency through GEM_CURRENCY_ITEM_ID.
        /// </summary>
        public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency(
             "gem",					// Name
             string.Empty,							// Description
             GEM_CURRENCY_ITEM_ID				    // Item ID
         );
        /** Virtual Currency Packs **/

        public static VirtualCurrencyPack PACK_5GEMS = new VirtualCurrencyPack(
            "5 Gems",                                       // Name
            "A pack of 5 gems",           // Description
            "5_gems",						                       // Item ID
            5,                                           // Number of currencies in the pack
            GEM_CURRENCY_ITEM_ID,                       // The currency associated with this pack
            new PurchaseWithMarket(PACK_5GEMS_ID, 0.99f)               // Purchase type and value
        );

        /// <summary>
        /// The third argument is the item ID that onItemPurchased matches on. Change both places
        /// together.
        /// </summary>
        public static VirtualCurrencyPack PACK_20GEMS = new VirtualCurrencyPack(
            "20 Gems",                                       // Name
            "A pack of 20 gems",           // Description
            "20_gems",						                       // Item ID
            20,                                           // Number of currencies in the pack
            GEM_CURRENCY_ITEM_ID,                       // The currency associated with this pack
            new PurchaseWithMarket(PACK_20GEMS_ID, 2.99f)               // Purchase type and value
        );
        public static VirtualCurrencyPack PACK_40GEMS = new VirtualCurrencyPack(
             "40 Gems",                                       // Name
             "A pack of 40 gems",           // Description
             "40_gems",						                       // Item ID
             40,                                           // Number of currencies in the pack
             GEM_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK_40GEMS_ID, 4.99f)               // Purchase type and value
         );
        public static VirtualCurrencyPack PACK_100GEMS = new VirtualCurrencyPack(
            "100 Gems",                                       // Name
            "A pack of 100 gems",           // Description
            "100_gems",						                       // Item ID
            100,                                           // Number of currencies in the pack
            GEM_CURRENCY_ITEM_ID,                       // The currency associated with this pack
            new PurchaseWithMarket(PACK_100GEMS_ID, 9.99f)               // Purchase type and value
        );

        public static VirtualCurrencyPack PACK_500COINS = new VirtualCurrencyPack(
             "500 Coins",                                       // Name
             "A pack of 500 coins",           // Description
             "500_coins",						                       // Item ID
             500,                                           // Number of currencies in the pack
             COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK_500coins_ID, 0.99f)               // Purchase type and value
         );
        public static VirtualCurrencyPack PACK_2000COINS = new VirtualCurrencyPack(
             "2000 Coins",                                       // Name
             "A pack of 2000 coins",           // Description
             "2000_coins",						                       // Item ID
             2000,                                           // Number of currencies in the pack
             COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK_2000coins_ID, 2.99f)               // Purchase type and value
         );

        public static VirtualCurrencyPack PACK_4000COINS = new VirtualCurrencyPack(
             "4000 Coins",                                       // Name
             "A pack of 4000 coins",           // Description
             "4000_coins",						                       // Item ID
             4000,                                           // Number of currencies in the pack
             COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK_4000coins_ID, 4.99f)               // Purchase type and value
         );

        public static VirtualCurrencyPack PACK_10000COINS = new VirtualCurrencyPack(
             "10000 Coins",                                       // Name
             "A pack of 10000 coins",           // Description
             "10000_coins",						                       // Item ID
             10000,                                           // Number of currencies in the pack
             COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK_10000coins_ID, 9.99f)               // Purchase type and value
         );
        
         /// <summary>
         /// Soomla's own coin_currency balance gets the 10000 listed here. The game's coins and
         /// gems for this pack come from the pack1 branch in onItemPurchased.
         /// </summary>
         public static VirtualCurrencyPack PACK1 = new VirtualCurrencyPack(
             "Pack1",                                       // Name
             "A pack of coin & gem",           // Description
             "pack1",						                       // Item ID
             10000,                                           // Number of currencies in the pack
             COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK1_ID, 29.99f)               // Purchase type and value
         );
        /// <summary>
        /// Same as PACK1: the amount here only feeds Soomla's balance, and the pack2 branch in
        /// onItemPurchased gives the game's reward.
        /// </summary>
        public static VirtualCurrencyPack PACK2 = new VirtualCurrencyPack(
             "Pack2",                                       // Name
             "A pack of coin & gem",           // Description
             "pack2",						                       // Item ID
             10000,                                           // Number of currencies in the pack
             COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
             new PurchaseWithMarket(PACK2_ID, 49.99f)               // Purchase type and value
         );
        /// <summary>
        /// The starter pack's player reward and its ad removal come from the sbpack branch in
        /// onItemPurchased, not from this amount.
        /// </summary>
        public static VirtualCurrencyPack SB_PACK = new VirtualCurrencyPack(
            "SB-Pack",                                       // Name
            "A pack of coin & gem",           // Description
            "sbpack",						                       // Item ID
            10000,                                           // Number of currencies in the pack
            COIN_CURRENCY_ITEM_ID,                       // The currency associated with this pack
            new PurchaseWithMarket(SB_PACK_ID, 2.99f)               // Purchase type and value          
         );
        /** Virtual Goods **/

        public static VirtualGood REMOVE_ADS = new LifetimeVG(
            "No Ads",													// Name
            "No More Ads!",            							// Description
            "no_ads",													// Item ID
            new PurchaseWithMarket(Mysoomla.REMOVE_ADS_ID, 2.99f)          // Purchase type and value
        );

        /// <summary>
        /// Soomla compares this number with the stored one to decide whether to reload the asset
        /// definitions. Raise it whenever an item is added or changed.
        /// </summary>
        public int GetVersion()
        {
            return 0;
        }

        /** IStoreAssets Required Methods **/
        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { COIN_CURRENCY, GEM_CURRENCY };
        }

        /// <summary>
        /// Only packs listed here are known to the store. Buying an item ID that is not in this
        /// list fails.
        /// </summary>
        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] {
                PACK_5GEMS,PACK_20GEMS,PACK_40GEMS,PACK_100GEMS,SB_PACK,
                PACK_500COINS,PACK_2000COINS,PACK_4000COINS,PACK_10000COINS,
                PACK1,PACK2};
        }

        /// <summary>
        /// No categories are defined, and the goods here do not need one.
        /// </summary>
        public VirtualCategory[] GetCategories()
        {
			return new VirtualCategory[]{};
        }

        public VirtualGood[] GetGoods()
        {
            // A lifetime good is owned once and stays owned. The no_ads branch in onItemPurchased
            // records it locally.
            return new VirtualGood[] { REMOVE_ADS };
        }

    }
}
