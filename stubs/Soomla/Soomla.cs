// Stand-in for Soomla Store (Soomla, Soomla.Store), the billing service. Initialize keeps the game's
// catalogue (its IStoreAssets) and fills StoreInfo.Goods, then raises OnSoomlaStoreInitialized.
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
		public string ProductId;
		public double Price;

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public abstract class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}
	}

	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ID;

		public string ItemId
		{
			get { return ID; }
		}

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ID = itemId;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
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
		public static IStoreAssets StoreAssets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreAssets = storeAssets;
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
