using System.Collections.Generic;

/// <summary>
/// Store settings: the purchase package ids, in store order, the sale types (SaleType names) this
/// game offers, and the version of the economy (package contents and prices) they belong to.
/// </summary>
public class StoreConfig
{
	public List<string> purchasePackages { get; private set; }
	public List<string> allowedSales { get; private set; }
	public string economyVersion { get; private set; }

	public StoreConfig(Dictionary<string, object> section)
	{
		purchasePackages = Strings(section, "purchase_packages");
		allowedSales = Strings(section, "allowed_sales");
		object value;
		section.TryGetValue("economy_version", out value);
		economyVersion = value != null ? value.ToString() : "0.0";
	}

	private static List<string> Strings(Dictionary<string, object> section, string key)
	{
		List<string> list = new List<string>();
		object value;
		section.TryGetValue(key, out value);
		foreach (object item in value as List<object> ?? new List<object>())
		{
			list.Add(item.ToString());
		}
		return list;
	}
}
