using System.Collections.Generic;
using MiniJSON;
using pririto.storage;
using UnityEngine;

/// <summary>
/// Donations other players sent that the local player has not collected yet, kept in PlayerPrefs
/// (the server hands each one out once).
/// </summary>
public class DonationsManager : MonoBehaviour
{
	private const string KEY_UNCOLLECTED = "PP_UNCOLLECTED_DONATIONS";

	private List<Donor> uncollected;

	public int DonationsReceivedCount
	{
		get { return Uncollected.Count; }
	}

	private List<Donor> Uncollected
	{
		get
		{
			if (uncollected == null)
			{
				uncollected = new List<Donor>();
				List<object> saved = Json.Deserialize(PlayerPrefs.GetString(KEY_UNCOLLECTED, "[]")) as List<object>;
				foreach (object entry in saved ?? new List<object>())
				{
					Donor donor = new Donor();
					donor.LoadFromLocal(new JsonDictionary(entry as Dictionary<string, object>));
					uncollected.Add(donor);
				}
			}
			return uncollected;
		}
	}

	public void AddUncollectedDonations(List<Donor> donors)
	{
		Uncollected.AddRange(donors);
		List<object> data = new List<object>();
		foreach (Donor donor in uncollected)
		{
			data.Add(donor.encode());
		}
		PlayerPrefs.SetString(KEY_UNCOLLECTED, Json.Serialize(data));
		PlayerPrefs.Save();
	}
}
