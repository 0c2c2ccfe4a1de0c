using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The products behind the store's package ids and the vault's packages, read from
/// Resources/packages.json. A vault package's id is the store's id prefix joined to its own
/// ("slots" + "_" + "vault_0499"), the name the store sells it under.
/// </summary>
public class PackagesManager
{
	private static Dictionary<string, object> data;

	private static object Section(string name)
	{
		if (data == null)
		{
			TextAsset asset = Resources.Load<TextAsset>("packages");
			data = (asset != null ? Json.Deserialize(asset.text) as Dictionary<string, object> : null) ?? new Dictionary<string, object>();
		}
		object section;
		data.TryGetValue(name, out section);
		return section;
	}

	public static List<Dictionary<string, object>> GetTheVaultPackages(string idPrefix)
	{
		List<Dictionary<string, object>> packages = new List<Dictionary<string, object>>();
		foreach (object entry in Section("vault") as List<object> ?? new List<object>())
		{
			Dictionary<string, object> package = new Dictionary<string, object>((Dictionary<string, object>)entry);
			package["id"] = idPrefix + "_" + package["id"];
			packages.Add(package);
		}
		return packages;
	}

	/// <summary>
	/// The configured purchase packages (App.Configuration.storeConfig) that have a product, in
	/// store order.
	/// </summary>
	public static List<PurchaseModel> GetStorePackages()
	{
		Dictionary<string, object> products = Section("store") as Dictionary<string, object> ?? new Dictionary<string, object>();
		List<PurchaseModel> packages = new List<PurchaseModel>();
		foreach (string id in App.Configuration.storeConfig.purchasePackages)
		{
			object product;
			if (products.TryGetValue(id, out product))
			{
				Dictionary<string, object> p = (Dictionary<string, object>)product;
				packages.Add(new PurchaseModel(id, Convert.ToDecimal(p["credits"]), Convert.ToDecimal(p["price"])));
			}
		}
		return packages;
	}
}
