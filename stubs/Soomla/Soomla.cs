// Stand-in for Soomla Store (Soomla, Soomla.Store), the billing service. Initialize fills
// StoreInfo.Goods from the game's catalogue (its IStoreAssets), then raises OnSoomlaStoreInitialized.
// BuyItem answers unpaid: it records the item id in StoreInventory.Requested, logs that it was not
// paid and raises no purchase event; only a test's own call can raise StoreEvents.OnItemPurchased.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogDebug(string tag, string message)
		{
			Debug.Log("SOOMLA " + tag + " " + message);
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

	public class MarketItem
	{
		/// <summary>
		/// Both arguments are dropped here. Soomla's MarketItem keeps the product id and the price,
		/// but nothing in this stub can read them back.
		/// </summary>
		public MarketItem(string productId, double price)
		{
		}
	}

	public abstract class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(MarketItem marketItem)
		{
		}
	}

	public abstract class VirtualItem
	{
		public string ID;

		public string ItemId
		{
			get { return ID; }
		}

		/// <summary>
		/// Name and description are ignored and only the item id is kept, whereas Soomla's
		/// VirtualItem also stores the name and description.
		/// </summary>
		protected VirtualItem(string name, string description, string itemId)
		{
			ID = itemId;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCurrency
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
	}

	public static class StoreInfo
	{
		public static List<VirtualGood> Goods = new List<VirtualGood>();
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.Goods = new List<VirtualGood>(storeAssets.GetGoods());
			SoomlaUtils.LogDebug("SoomlaStore", "initialised with " + StoreInfo.Goods.Count + " goods");
			if (StoreEvents.OnSoomlaStoreInitialized != null)
				StoreEvents.OnSoomlaStoreInitialized();
		}
	}

	public static class StoreInventory
	{
		public static List<string> Requested = new List<string>();

		public static void BuyItem(string itemId)
		{
			Requested.Add(itemId);
			SoomlaUtils.LogDebug("StoreInventory", "purchase of " + itemId + " not paid (no billing here)");
		}
	}
}
