using System.Collections.Generic;

/// <summary>
/// Store settings: the purchase package ids, in store order, and the version of the economy
/// (package contents and prices) they belong to.
/// </summary>
public class StoreConfig
{
	private List<string> packages = new List<string>();
	private string economy;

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
		section.TryGetValue("economy_version", out value);
		economy = value != null ? value.ToString() : "0.0";
	}

	public List<string> purchasePackages
	{
		get { return packages; }
	}

	public string economyVersion
	{
		get { return economy; }
	}
}
