using System.Collections.Generic;

/// <summary>
/// Store settings: the purchase package ids, in store order.
/// </summary>
public class StoreConfig
{
	private List<string> packages = new List<string>();

	public StoreConfig(Dictionary<string, object> section)
	{
		object value;
		section.TryGetValue("purchase_packages", out value);
		List<object> list = value as List<object>;
		if (list != null)
		{
			foreach (object id in list)
			{
				packages.Add(id.ToString());
			}
		}
	}

	public List<string> PurchasePackages
	{
		get { return packages; }
	}

	public List<string> purchasePackages
	{
		get { return packages; }
	}
}
