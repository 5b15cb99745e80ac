using Soomla.Store;

/// <summary>
/// This class defines our game's economy and the assets that it will contain.
/// </summary>
public class WeCanAssets : IStoreAssets {
	/** Static Final Members **/
	public const string COIN_CURRENCY_ITEM_ID  = "coins";

	/// <summary>
	/// The item id here must equal COIN_CURRENCY_ITEM_ID, which every pack and good refers to.
	/// </summary>
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
		"Monedas",									// name
		"Monedas",											// description
		"coins"												// item id
		);
	
	/** Virtual Currency Packs **/
	public static VirtualCurrencyPack BIG_SMALL_COINS_PACK = new VirtualCurrencyPack(
		"5000 Monedas",										// name
		"Un pack muy pequeño de monedas.",      // description
		"big_small_pack",                                  // item id                                 // item id
		5000,                                             // currency balance
		COIN_CURRENCY_ITEM_ID,                         	// the currency associated with this pack
		new PurchaseWithMarket(
			"com.fentaria.wecan.big_small_pack",			// marketplace product id (Android)          // marketplace product id
			.99												// price
			)
		);
	
	/// <summary>
	/// Packs give the currency balance and charge the market product id; those product ids must
	/// match the ones registered in the app store.
	/// </summary>
	public static VirtualCurrencyPack SMALL_COINS_PACK = new VirtualCurrencyPack(
		"500 Monedas",										// name
		"Un pack pequeño de monedas.",      // description
		"small_pack",                                  // item id                                 // item id
		500,                                             // currency balance
		COIN_CURRENCY_ITEM_ID,                         	// the currency associated with this pack
		new PurchaseWithMarket(
			"com.fentaria.wecan.small_pack",			// marketplace product id (Android)          // marketplace product id
			1.99												// price
			)
		);
	
	/// <summary>
	/// At 4.99 for 1000 coins this pack costs more per coin than the 500 pack at 1.99.
	/// </summary>
	public static VirtualCurrencyPack MEDIUM_COINS_PACK = new VirtualCurrencyPack(
		"1000 Monedas",										// name
		"Un pack mediano de monedas.",      // description
		"medium_pack",                                  // item id                                 // item id
		1000,                                             // currency balance
		COIN_CURRENCY_ITEM_ID,                         	// the currency associated with this pack
		new PurchaseWithMarket(
			"com.fentaria.wecan.medium_pack",											// marketplace product id (Android)          // marketplace product id
			4.99												// price
			)
		);

	
	/// <summary>
	/// The 10000 pack costs 9.99, while the 5000 pack is priced lowest at .99.
	/// </summary>
	public static VirtualCurrencyPack BIG_COINS_PACK = new VirtualCurrencyPack(
		"10000 Monedas",										// name
		"Un pack grande de monedas.",      // description
		"big_pack",                                  // item id                                 // item id
		10000,                                             // currency balance
		COIN_CURRENCY_ITEM_ID,                         	// the currency associated with this pack
		new PurchaseWithMarket(
			"com.fentaria.wecan.big_pack",											// marketplace product id (Android)          // marketplace product id
			9.99												// price
			)
		);
	
	/** Virtual Goods **/
	//Set the IAP for remove the ads

	public static VirtualGood NO_ADS = new LifetimeVG(
		"Sin publicida",										   // name
		"Elimina la publicidad.",   // description
		"no_ads", 										   // item id
		
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 0)
		);

	/// <summary>
	/// Single-use goods are consumed on use and can be bought again, each purchase costing 400
	/// coins.
	/// </summary>
	public static VirtualGood THROW_STUFF = new SingleUseVG(
		"Tirar",										   // name
		"Tira cosas al personaje.",   // description
		"throw", 										   // item id
		
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 400)
		);
	
	
	/// <summary>
	/// Each background change costs 1500 coins.
	/// </summary>
	public static VirtualGood CHANGE_BACKGROUND = new SingleUseVG(
		"Cambiar fondo",										   // name
		"Cambiar el fondo del juego.",   // description
		"background", 										   // item id
		
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1500)
		);
	
	/// <summary>
	/// Soomla compares this version to decide whether to reload stored asset definitions, so raise
	/// it when the catalogue changes.
	/// </summary>
	public int GetVersion() { 
		return 0; 
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{COIN_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{NO_ADS,THROW_STUFF,CHANGE_BACKGROUND}; 
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{BIG_SMALL_COINS_PACK,SMALL_COINS_PACK,MEDIUM_COINS_PACK,BIG_COINS_PACK};
	}
	
	/// <summary>
	/// No categories are defined, so an empty array is returned.
	/// </summary>
	public VirtualCategory[] GetCategories() { 
		return new VirtualCategory[]{}; 
	}
}
