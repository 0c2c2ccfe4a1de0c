/*
 * Represents one donation entry tied to a player. LoadData fills the player fields from the social
 * member cache by id, while LoadFromLocal rebuilds them from a nested record passed to
 * SocialManager.AddPlayerMember; both then read a single amount. encode writes the nested player
 * record plus the amount, a shape LoadFromLocal can read back.
 */
using System;
using System.Collections.Generic;
using pririto.storage;

public class Donor : PlayerMember {
	
	public const string lifetimeKey = "lifetime";
	public const string monthlyKey = "monthly";
	public const string uncollectedKey = "uncollected";
	public const string donorKey = "donor";

	public decimal donation { get; set; }

	public bool isCollected { get; set; }

	public Donor() {
	}

	public override void LoadData(JsonDictionary data) {
        string donorId = data.getString(Donor.donorKey, string.Empty);
        if (donorId != null)
		{
            LoadData(SocialManager.Instance.GetCachedMember(donorId,true));
		}

        // Only the first key present counts, in the order lifetime, monthly, uncollected; with
        // none present, donation and isCollected keep their prior values.
        if(data.Contains(lifetimeKey)) {
            donation = data.getDecimal(Donor.lifetimeKey, 0);
        } else if (data.Contains(monthlyKey)) {
            donation = data.getDecimal(Donor.monthlyKey, 0);
        } else if (data.Contains(uncollectedKey)) {
            donation = data.getDecimal(Donor.uncollectedKey, 0);
            isCollected = false;
        }
	}

	public void LoadFromLocal(JsonDictionary data) {
		if (data.Contains(donorKey)) {
			LoadData(SocialManager.Instance.AddPlayerMember(data.getJsonDictionary(donorKey)));
		}
        if(data.Contains(lifetimeKey)) {
            donation = data.getDecimal(Donor.lifetimeKey, 0);
        } else if (data.Contains(monthlyKey)) {
            donation = data.getDecimal(Donor.monthlyKey, 0);
        } else if (data.Contains(uncollectedKey)) {
            donation = data.getDecimal(Donor.uncollectedKey, 0);
            isCollected = false;
        }
	}

	public override Dictionary<string, object> encode()
	{
		var dataOutput = new Dictionary<string, object> ();
		dataOutput.Add (Donor.donorKey, base.encode ());
		// The amount is stored under the uncollected key, so reloading this output takes the third
		// branch and sets isCollected to false.
		dataOutput.Add (Donor.uncollectedKey, this.donation.ToString());

		return dataOutput;
	}
}
