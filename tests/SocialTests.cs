/*
 * Provides ServerTest, the base for tests that need the game server, and SocialTests, which checks
 * SocialManager, the profile scene manager and PlayerMember against it. ServerTest starts a Server
 * on a free loopback port, points GAME_SERVER_URL at it and stops it in Dispose. Tests seed other
 * players with Call and Member, record SocialManager notifications through Heard and pump frames
 * until answers arrive. Count reads the server's request log under its lock to check how many
 * requests the client really sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using MiniJSON;
using UnityEngine;
using Xunit;

// Each test talks to its own game server stand-in on a free port of 127.0.0.1.
public abstract class ServerTest : EngineTest, IDisposable
{
	/// <summary>
	/// Shared by the test, the client under test and Count, which locks on it.
	/// </summary>
	protected readonly Server server;
	/// <summary>
	/// One HttpClient serves every direct call.
	/// </summary>
	static readonly HttpClient http = new HttpClient();

	/// <summary>
	/// Records the data of each notification it hears; every handler is named after a notification
	/// so NotificationCenter can reach it by that name, and all of them funnel into Hear.
	/// </summary>
	protected class Heard : MonoBehaviour
	{
		public List<Hashtable> all = new List<Hashtable>();

		void Hear(Notification n) { all.Add(n.data); }
		void OnProfileResponse(Notification n) { Hear(n); }
		void OnFollowsResponse(Notification n) { Hear(n); }
		void OnWallPostResponse(Notification n) { Hear(n); }
		void OnBlockedResponse(Notification n) { Hear(n); }
		void OnOnlineResponse(Notification n) { Hear(n); }
		void OnDonationsResponse(Notification n) { Hear(n); }
		void OnClubSyncResponse(Notification n) { Hear(n); }
		void OnClubLeaderboardResponse(Notification n) { Hear(n); }
	}

	protected ServerTest()
	{
		// Binding port 0 lets the OS choose a free port, which is read and released so the Server
		// can take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new Server(port);
		server.Start();
		// The client under test finds the server through this variable.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
	}

	public void Dispose()
	{
		server.Stop();
	}

	/// <summary>
	/// Registers one Heard object for every given name; the order in all is the order the answers
	/// arrive.
	/// </summary>
	protected static Heard Listen(params string[] names)
	{
		Heard heard = new GameObject("heard").AddComponent<Heard>();
		foreach (string name in names)
		{
			NotificationCenter.DefaultCenter.AddObserver(heard, name);
		}
		return heard;
	}

	// Runs frames until done (at most 5 s).
	protected static bool Pump(Func<bool> done)
	{
		// Each frame is followed by a 10 ms sleep so the server can answer; done is checked once
		// more after the loop so the result reflects the final state.
		for (int i = 0; i < 500 && !done(); i++)
		{
			EngineHost.Frame();
			Thread.Sleep(10);
		}
		return done();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Frame();
			Thread.Sleep(10);
		}
	}

	protected int Count(string request)
	{
		lock (server)
		{
			// Requests are logged as method and path, such as "GET /api/social/profile"; the lock
			// keeps the log still while it is searched.
			return server.log.FindAll(line => line == request).Count;
		}
	}

	// Another player's call, straight to the server.
	protected Dictionary<string, object> Call(string method, string path, Dictionary<string, object> body, string signedIn = null)
	{
		// Blocks on Send and Result and returns the JSON answer as a dictionary; a non-null
		// signedIn adds the X-User-Id header to act as that user.
		HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), "http://127.0.0.1:" + server.port + path);
		request.Content = new StringContent(Json.Serialize(body), Encoding.UTF8, "application/json");
		if (signedIn != null)
		{
			request.Headers.Add("X-User-Id", signedIn);
		}
		return (Dictionary<string, object>)Json.Deserialize(http.Send(request).Content.ReadAsStringAsync().Result);
	}

	protected static void NoConnectionPrefab()
	{
		Inspector.Fill(EngineHost.CreatePrefab("ConnectionlessPopups/NoConnectionPopup").AddComponent<NoConnectionPopup>());
	}

	protected static GameObject ProfilePrefab()
	{
		// Returns the handler's GameObject so callers can add children to it.
		return Inspector.Fill(EngineHost.CreatePrefab("UIPlayerProfile").AddComponent<UIPlayerProfileHandler>()).gameObject;
	}

	protected string Member(string user, string name)
	{
		// Creates or updates a profile and returns the membership id the server assigned.
		Dictionary<string, object> answer = Call("PUT", "/api/social/profile", new Dictionary<string, object> { { "user_id", user }, { "name", name } });
		return (string)((Dictionary<string, object>)answer["membership"])["m_id"];
	}
}

public class SocialTests : ServerTest
{
	static GameObject ProfileScene()
	{
		// The profile scene manager runs beside a FrameSkipper on one GameObject.
		GameObject go = new GameObject("ProfileSceneManager");
		go.AddComponent<FrameSkipper>();
		go.AddComponent<PlayerProfileSceneManager>();
		return go;
	}

	[Fact]
	public void P1_OnDataReadySyncsOnceTheImportAndTheLobbyAskAgain()
	{
		Member(App.Player.id, "Alice");
		EngineHost.LoadLevel("slots_MainMenu");
		GameObject scene = ProfileScene();
		List<PlayerProfile> answers = new List<PlayerProfile>();
		SocialDelegator.Get(scene.transform).onProfile += (success, profile) => answers.Add(profile);

		// Two OnDataReady posts give one answer; one counted PUT is Member's own, the other the
		// single sync.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
		NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
		Assert.True(Pump(() => answers.Count == 1));
		Assert.Equal("Alice", answers[0].name);
		Assert.True(answers[0].me);
		Assert.Equal(2, Count("PUT /api/social/profile"));

		// A server import triggers a fresh sync that yields a new profile object.
		NotificationCenter.DefaultCenter.PostNotification(null, "OnServerImportResponded");
		Assert.True(Pump(() => answers.Count == 2));
		Assert.NotSame(answers[0], answers[1]);
		Assert.Equal(3, Count("PUT /api/social/profile"));

		// The lobby asks again 5 minutes after the last answer.
		Frames(31);
		// 31 frames pass with no new answer; backdating lastSync by 5 minutes makes the lobby sync
		// again.
		Assert.Equal(2, answers.Count);
		Set(scene.GetComponent<PlayerProfileSceneManager>(), "lastSync", DateTime.UtcNow.AddMinutes(-5));
		Assert.True(Pump(() => answers.Count == 3));
	}

	[Fact]
	public void P1_OfflineTheProfileClosesIntoTheNoConnectionPopupWhoseRetryOpensIt()
	{
		NoConnectionPrefab();
		ProfilePrefab();
		ProfileScene();

		// Unreachable: showing the profile closes it into the no-connection popup; once
		// reachability returns, retry hides the popup and opens the profile.
		EngineHost.SetReachability(NetworkReachability.NotReachable);
		UIPlayerProfileHandler.ShowPlayerProfile(null, ProfileTab.Profile);
		NoConnectionPopup shown = UnityEngine.Object.FindObjectOfType<NoConnectionPopup>();
		Assert.True(shown.gameObject.activeSelf);
		Assert.False(UIPlayerProfileHandler.Instance.gameObject.activeSelf);

		EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		EngineHost.Tap(shown.retryButton);
		Assert.True(Pump(() => UIPlayerProfileHandler.Instance.currentProfile != null));
		Assert.False(shown.gameObject.activeSelf);
		Assert.True(UIPlayerProfileHandler.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void P2_FollowWallPostDonationAndBlockReachTheServerAndTheCache()
	{
		string bob = Member("bob", "Bob");
		SocialManager social = SocialManager.Instance;
		Heard heard = Listen("OnProfileResponse", "OnFollowsResponse", "OnWallPostResponse", "OnDonationsResponse", "OnBlockedResponse");
		social.GetPlayerProfile();
		Assert.True(Pump(() => heard.all.Count == 1));

		social.FollowMember(bob);
		Assert.True(Pump(() => heard.all.Count == 2));
		social.GetPlayerProfile(bob);
		Assert.True(Pump(() => heard.all.Count == 3));
		// The own profile is addressed as "me"; after the follow, Bob's cached profile lists me as
		// a follower and mine lists Bob.
		Assert.True(social.GetCachedProfile(bob).IsFollowerMember("me"));
		Assert.Equal("Bob", social.GetCachedProfile("me").following[0].name);

		social.WallPost(bob, "Nice win!");
		Assert.True(Pump(() => heard.all.Count == 4));
		social.SendDonation(bob, 250m);
		Assert.True(Pump(() => heard.all.Count == 5));
		PlayerProfile bobProfile = social.GetCachedProfile(bob);
		Assert.Equal("Nice win!", bobProfile.WallPosts[0].message);
		Assert.True(bobProfile.WallPosts[0].me);
		Assert.Equal(250m, bobProfile.LifeTimeDonors[0].donation);
		Assert.Equal(250m, bobProfile.lifetimeDonationReceivedByPlayer);

		// Blocking also drops the follow and hides Bob; every recorded response must report
		// success.
		social.BlockMember(bob);
		Assert.True(Pump(() => heard.all.Count == 6));
		Assert.All(heard.all, data => Assert.True((bool)data["success"]));
		PlayerProfile me = social.GetCachedProfile("me");
		Assert.True(me.IsBlockedMember(bob));
		Assert.False(me.IsFollowingMember(bob));
		Assert.False(social.IsVisiblePlayer(bob));
	}

	[Fact]
	public void AllowRequest_OnePendingRequestThen15SecondsAfterASuccess()
	{
		string bob = Member("bob", "Bob");
		SocialManager social = SocialManager.Instance;
		social.GetPlayerProfile();
		// While the first request for Bob is pending, further calls return null and send nothing
		// new; once cached, the call returns the cached object.
		Assert.Null(social.GetPlayerProfile(bob));
		Assert.Null(social.GetPlayerProfile(bob));
		Assert.True(Pump(() => social.GetCachedProfile(bob) != null));
		Assert.Same(social.GetCachedProfile(bob), social.GetPlayerProfile(bob));

		// needToUpdate alone does not resend within 20 frames; only after the last sync is
		// backdated past 15 seconds does a second GET reach the server.
		social.GetCachedProfile(bob).needToUpdate = true;
		Assert.Null(social.GetPlayerProfile(bob));
		Frames(20);
		Assert.Equal(1, Count("GET /api/social/profile"));

		Get<List<SocialRequest>>(social, "requests").ForEach(r => r.syncTime = r.syncTime.AddSeconds(-16));
		social.GetPlayerProfile(bob);
		Assert.True(Pump(() => Count("GET /api/social/profile") == 2));
	}

	[Fact]
	public void ErrorPaths_InvalidRequestAndNoReachable()
	{
		Heard heard = Listen("OnProfileResponse");
		SocialManager social = SocialManager.Instance;
		// An unknown member comes back from the server as InvalidRequest.
		social.GetPlayerProfile("m404");
		Assert.True(Pump(() => heard.all.Count == 1));
		Assert.Equal(SRequestStatus.InvalidRequest, heard.all[0]["status"]);

		EngineHost.SetReachability(NetworkReachability.NotReachable);
		// Without reachability the NoReachable answer is posted at once and no request reaches the
		// server.
		social.GetPlayerProfile("m405");
		Assert.Equal(SRequestStatus.NoReachable, heard.all[1]["status"]);
		Assert.Equal(1, Count("GET /api/social/profile"));

		EngineHost.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		// With the server stopped the answer is not immediate; it arrives later as NoReachable
		// with success false.
		server.Stop();
		social.GetPlayerProfile("m406");
		Assert.Equal(2, heard.all.Count);
		Assert.True(Pump(() => heard.all.Count == 3));
		Assert.Equal(SRequestStatus.NoReachable, heard.all[2]["status"]);
		Assert.False((bool)heard.all[2]["success"]);
	}

	[Fact]
	public void RequestHash_IsTheMd5OfTheSortedValuesWithoutFields()
	{
		Heard heard = Listen("OnProfileResponse", "OnOnlineResponse");
		SocialManager.Instance.GetPlayerProfile();
		SocialManager.Instance.OnlinePlayer();
		Assert.True(Pump(() => heard.all.Count == 2));
		Assert.All(heard.all, data => Assert.True((bool)data["success"]));

		// The profile request carries ser 1 and a fields entry, and hsh is the MD5 of "me", "1"
		// and the player id joined, with fields left out; the online request has no hsh.
		Dictionary<string, object> profile = ((SocialRequest)heard.all.Find(d => ((SocialRequest)d["request"]).socialObject == SocialObject.profile)["request"]).requestParams;
		Assert.Equal(1, profile["ser"]);
		Assert.Contains("fields", profile.Keys);
		Assert.Equal(SocialManager.Md5Sum("me" + "1" + App.Player.id), profile["hsh"]);
		Dictionary<string, object> online = ((SocialRequest)heard.all.Find(d => ((SocialRequest)d["request"]).socialObject == SocialObject.online)["request"]).requestParams;
		Assert.False(online.ContainsKey("hsh"));
	}

	[Fact]
	public void PlayerMember_LoadEncodeAndEquality()
	{
		// vip defaults to 1 when absent; vip_points_gifted fills vipPointsRewarded but does not
		// survive encode, and equality and hash still match without it.
		PlayerMember ann = new PlayerMember(new Dictionary<string, object> { { "m_id", "m7" }, { "name", "Ann" }, { "avatar", 3 }, { "vip_points_gifted", 40 } });
		Assert.Equal(1, ann.vip);
		Assert.Equal(40, ann.vipPointsRewarded);
		PlayerMember copy = new PlayerMember(ann.encode());
		Assert.Equal(ann, copy);
		Assert.Equal(ann.GetHashCode(), copy.GetHashCode());
		Assert.Equal(3, copy.Avatar);
		Assert.Equal(0, copy.vipPointsRewarded);

		// A member flagged me takes "me" as its MemberId instead of its m_id.
		PlayerMember me = new PlayerMember(new Dictionary<string, object> { { "m_id", "m9" }, { "me", true }, { "vip", 4 } });
		Assert.Equal("me", me.MemberId);
		Assert.Equal(4, me.vip);
		Assert.False(ann.Equals(me));
		Assert.False(ann.Equals((object)"m7"));
		// A member without m_id equals neither ann nor a string, yet it can still be hashed into a
		// set.
		PlayerMember anonymous = new PlayerMember(new Dictionary<string, object> { { "name", "Bo" } });
		Assert.False(anonymous.Equals((object)ann));
		Assert.Contains(anonymous, new HashSet<PlayerMember> { ann, anonymous });
	}
}
