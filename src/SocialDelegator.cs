/*
 * Wraps SocialManager lookups for profiles, online players and donations behind callbacks set on
 * this component. Each Get method registers its NotificationCenter observer once and then asks
 * SocialManager.Instance for the data. If the data is found, the Get method calls the callback at
 * once. For profiles and donations a miss stores the requested member id. The matching response
 * handler later re-reads that id on a successful notification and reports true with data or false
 * with null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SocialDelegator: MonoBehaviour {

	// Callbacks
	public delegate void OnProfileDelegate(bool success, PlayerProfile profile);
	public OnProfileDelegate onProfile;

	public delegate void OnClubInfoDelegate(bool success, ClubInfo clubInfo);
	public OnClubInfoDelegate onClubInfo;

	public delegate void OnOnlinePlayersDelegate(bool success, List<PlayerMember> players);
	public OnOnlinePlayersDelegate onOnlinePlayers;

	public OnProfileDelegate onDonations;

	private bool profileListener = false;
	private bool onlineListener = false;
	private bool donationsListener = false;
	private bool clubsListener = false;

	private string pendingMemberId = null;
	private string donationsMemberId = null;

	/// <summary>
	/// Returns the component already on obj's GameObject or adds one, so callers on the same object
	/// share callbacks and pending ids.
	/// </summary>
	public static SocialDelegator Get(Component obj) {
		SocialDelegator social = obj.GetComponent<SocialDelegator>();
		if (social == null) {
			social = obj.gameObject.AddComponent<SocialDelegator>();
		}
		return social;
	}

	public void GetOnlinePlayers() {
		// The flag keeps repeated calls from registering this observer more than once.
		if (!onlineListener) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnOnlineResponse");
			onlineListener = true;
		}
		if (SocialManager.Instance == null) { return; }
		List<PlayerMember> data = SocialManager.Instance.OnlinePlayer();
		if (data != null && onOnlinePlayers != null) {
			onOnlinePlayers(true, data);
		}
	}

	/// <summary>
	/// A null or empty memberId is looked up as "me".
	/// </summary>
	public void GetProfile(string memberId=null) {
		// listen for global updates
		if (!profileListener) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnProfileResponse");
			profileListener = true;
		}

		if (SocialManager.Instance == null) { return; }

		// get latest profile
		if (string.IsNullOrEmpty(memberId)) {
			memberId = "me";
		}
		PlayerProfile profile = SocialManager.Instance.GetPlayerProfile(memberId);
		if (profile != null && onProfile != null) {
			onProfile(true, profile);
			return;
		}
		// Reached on a cache miss, and also when a profile is found but onProfile is unset;
		// OnProfileResponse later uses this id.
		this.pendingMemberId = memberId;
	}

	public void GetDonations(string memberId) {
		// listen for updates
		if (!donationsListener) {
			NotificationCenter.DefaultCenter.AddObserver(this, "OnDonationsResponse");
			donationsListener = true;
		}

		if (SocialManager.Instance == null) { return; }

		// get cached content
		PlayerProfile profile = SocialManager.Instance.GetDonations(memberId);
		if (profile != null) {
			if (onDonations != null) {
				onDonations(true, profile);
			}
			return;
		}
		this.donationsMemberId = memberId;
	}

	public void GetClubInfo(string publicId) {
	}
		
	public void OnProfileResponse(Notification n) {
		// Notifications that arrive with no profile request pending are ignored.
		if (this.pendingMemberId == null) { return; }

		// A missing "success" key counts as failure; the cast expects a bool value.
		if (n.data.Contains("success") && (bool)n.data["success"]) {
			PlayerProfile profile = SocialManager.Instance.GetCachedProfile( this.pendingMemberId );
			if (profile != null && onProfile != null) {
				this.pendingMemberId = null;
				onProfile(true, profile);
				return;
			}
		}

		// Every failure path clears the pending id, so no further profile is reported until
		// GetProfile is called again.
		this.pendingMemberId = null;
		if (onProfile != null) {
			onProfile(false, null);
		}
	}

	/// <summary>
	/// No pending state is checked here, so every successful notification re-reads the online list
	/// and reports it.
	/// </summary>
	public void OnOnlineResponse(Notification n) {

		if (n.data.Contains("success") && (bool)n.data["success"]) {
			List<PlayerMember> data = SocialManager.Instance.OnlinePlayer();
			if (data != null && onOnlinePlayers != null) {
				onOnlinePlayers(true, data);
				return;
			}
		}

		if (onOnlinePlayers != null) {
			onOnlinePlayers(false, null);
		}
	}

	public void OnDonationsResponse(Notification n) {
		// ignore if we don't have a pending donation request
		if (this.donationsMemberId == null) { return; }

		// The id is cleared only when a profile is found and onDonations is set; on the false path
		// it stays set.
		if (n.data.Contains("success") && (bool)n.data["success"]) {
			PlayerProfile profile = SocialManager.Instance.GetDonations(this.donationsMemberId);
			if (profile != null && onDonations != null) {
				this.donationsMemberId = null;
				onDonations(true, profile);
				return;
			}
		}

		if (onDonations != null) {
			onDonations(false, null);
		}
	}
}
