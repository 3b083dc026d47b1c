using System;
using System.Collections.Generic;
using System.Linq;
using Store;

/// <summary>
/// The product catalogue (a store product per PurchaseType, "com.game." + the type's name in
/// lower case) and the store calls, over the app store.
/// </summary>
public class IAPManager : Singleton<IAPManager>
{
	private const string ProductIdPrefix = "com.game.";

	// The prices the store gave, by product; a product without one has none yet.
	private readonly Dictionary<PurchaseType, string> prices = new Dictionary<PurchaseType, string>();

	// Every store product: each PurchaseType but None (a theme that needs no purchase).
	private static readonly PurchaseType[] products =
		((PurchaseType[])Enum.GetValues(typeof(PurchaseType))).Where(type => type != PurchaseType.None).ToArray();

	/// <summary>
	/// The dots a bundle credits; 0 for a non-consumable.
	/// </summary>
	public int DotAmountForPurchase(PurchaseType type)
	{
		switch (type)
		{
			case PurchaseType.SmallDotBundle:
				return 1000;
			case PurchaseType.MediumDotBundle:
				return 5000;
			case PurchaseType.LargeDotBundle:
				return 12000;
			default:
				return 0;
		}
	}

	/// <summary>
	/// The product that makes a theme the player's: the money and dots themes have their own, the
	/// custom theme comes with the designer mode, and the free theme needs none.
	/// </summary>
	public PurchaseType PurchaseTypeForTheme(ThemeType theme)
	{
		switch (theme)
		{
			case ThemeType.Winter:
				return PurchaseType.WinterTheme;
			case ThemeType.Midnight:
				return PurchaseType.MidnightTheme;
			case ThemeType.Custom:
				return PurchaseType.DesignerMode;
			default:
				return PurchaseType.None;
		}
	}

	public void RequestProductData(Action onSuccess, Action<string> onFailure)
	{
		AppStore.RequestProducts(products.Select(ProductId).ToArray(), storeProducts =>
		{
			foreach (StoreProduct product in storeProducts)
			{
				PurchaseType type;
				if (TryGetPurchaseType(product.productId, out type))
				{
					prices[type] = product.price;
				}
			}
			onSuccess();
		}, onFailure);
	}

	/// <summary>
	/// The store's price of a product. False while the store gave none; the description is then
	/// the generic "Purchase".
	/// </summary>
	public bool LocalizedPriceDescriptionForPurchaseType(PurchaseType type, out string priceDescription)
	{
		string price;
		if (prices.TryGetValue(type, out price) && price != null)
		{
			priceDescription = price;
			return true;
		}

		priceDescription = Localization.GetString("Purchase");
		return false;
	}

	/// <summary>
	/// Buys a product; onSuccess gets the dots it credits (0 for a non-consumable).
	/// </summary>
	public void PurchaseProduct(PurchaseType type, Action<int> onSuccess, Action<string> onFailure)
	{
		AppStore.Purchase(ProductId(type), productId => onSuccess(DotAmountForPurchase(type)), onFailure);
	}

	/// <summary>
	/// onItemRestored runs for each product the store restores, then onSuccess.
	/// </summary>
	public void RestorePurchases(Action onSuccess, Action<PurchaseType> onItemRestored, Action<string> onFailure)
	{
		AppStore.RestorePurchases(productIds =>
		{
			foreach (string productId in productIds)
			{
				PurchaseType type;
				if (TryGetPurchaseType(productId, out type))
				{
					onItemRestored(type);
				}
			}
			onSuccess();
		}, onFailure);
	}

	private static string ProductId(PurchaseType type)
	{
		return ProductIdPrefix + type.ToString().ToLowerInvariant();
	}

	private static bool TryGetPurchaseType(string productId, out PurchaseType type)
	{
		foreach (PurchaseType product in products)
		{
			if (ProductId(product) == productId)
			{
				type = product;
				return true;
			}
		}

		type = PurchaseType.None;
		return false;
	}
}
