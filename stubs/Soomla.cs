// Stand-in for the Soomla in-app store plug-in. Virtual items and balances work for real, with the
// balances kept in PlayerPrefs. The market is the billing stand-in: it answers unpaid, and only a
// test's own call sets it to pay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Soomla
{
	public class Schedule
	{
		public static Schedule AnyTimeUnLimited ()
		{
			return new Schedule ();
		}
	}

	public abstract class Reward
	{
		public string ID, Name;
		public Schedule Schedule;

		protected Reward (string id, string name)
		{
			ID = id;
			Name = name;
		}
	}
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class VirtualItemReward : Reward
	{
		public string AssociatedItemId;
		public int Amount;

		public VirtualItemReward (string id, string name, string associatedItemId, int amount) : base (id, name)
		{
			AssociatedItemId = associatedItemId;
			Amount = amount;
		}
	}

	public abstract class VirtualItem
	{
		public string Name, Description, ItemId;

		protected VirtualItem (string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId)
		{
		}

		public int GetBalance ()
		{
			return StoreInventory.balance (ItemId);
		}
	}

	public class VirtualCategory
	{
	}

	public abstract class PurchaseType
	{
	}

	public class MarketItem
	{
		public string ProductId, MarketPriceAndCurrency;
		public double Price;
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket (string productId, double price)
		{
			MarketItem = new MarketItem { ProductId = productId, Price = price };
		}
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem (string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
	}

	public static class StoreInfo
	{
		internal static List<VirtualItem> items = new List<VirtualItem> ();

		public static VirtualItem GetItemByItemId (string itemId)
		{
			// An unknown id throws InvalidOperationException from First here, where the Soomla
			// plug-in throws VirtualItemNotFoundException.
			return items.First (i => i.ItemId == itemId);
		}

		public static PurchasableVirtualItem GetPurchasableItemWithProductId (string productId)
		{
			return items.OfType<PurchasableVirtualItem> ().First (i => i.PurchaseType is PurchaseWithMarket && ((PurchaseWithMarket)i.PurchaseType).MarketItem.ProductId == productId);
		}
	}

	public static class SoomlaStore
	{
		// Only a test's own call sets it; each launch starts unpaid.
		internal static bool marketPays;

		static SoomlaStore ()
		{
			Engine.launching += () => {
				marketPays = false;
				StoreEvents.OnMarketPurchase = null;
				StoreEvents.OnMarketItemsRefreshFinished = null;
			};
		}

		public static void Initialize (IStoreAssets storeAssets)
		{
			StoreInfo.items = storeAssets.GetCurrencies ().Concat<VirtualItem> (storeAssets.GetGoods ()).Concat (storeAssets.GetCurrencyPacks ()).ToList ();
		}

		/// <summary>
		/// Refreshes the market items: each price becomes the text the market shows.
		/// </summary>
		public static void StartIabServiceInBg ()
		{
			List<MarketItem> market = StoreInfo.items.OfType<PurchasableVirtualItem> ().Select (i => i.PurchaseType).OfType<PurchaseWithMarket> ().Select (p => p.MarketItem).ToList ();
			foreach (MarketItem m in market)
				m.MarketPriceAndCurrency = m.Price.ToString ("$0.00", CultureInfo.InvariantCulture);
			StoreEvents.OnMarketItemsRefreshFinished (market);
		}
	}

	public static class StoreInventory
	{
		/// <summary>
		/// This stub accepts any id and counts a missing balance as zero, while the plug-in throws
		/// VirtualItemNotFoundException for an id its store assets lack.
		/// </summary>
		public static void GiveItem (string itemId, int amount)
		{
			PlayerPrefs.SetInt ("balance_" + itemId, balance (itemId) + amount);
			PlayerPrefs.Save ();
		}

		public static void TakeItem (string itemId, int amount)
		{
			GiveItem (itemId, -amount);
		}

		/// <summary>
		/// Asks the market for a pack: unpaid, it gives nothing; paid, it gives the pack's currency.
		/// </summary>
		public static void BuyItem (string itemId)
		{
			// Only market-bought currency packs work here, since any other item fails this cast.
			// The plug-in also buys goods priced in virtual currency and takes that price from the
			// balance.
			VirtualCurrencyPack pack = (VirtualCurrencyPack)StoreInfo.GetItemByItemId (itemId);
			if (!SoomlaStore.marketPays) {
				Debug.Log ("market: " + itemId + " was not paid for");
				return;
			}
			GiveItem (pack.CurrencyItemId, pack.CurrencyAmount);
			StoreEvents.OnMarketPurchase (pack, string.Empty, new Dictionary<string, string> ());
		}

		internal static int balance (string itemId)
		{
			return PlayerPrefs.GetInt ("balance_" + itemId);
		}
	}
}
