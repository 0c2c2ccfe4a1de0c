// Stand-in for the game's server: the social (/api/social/...) and clubs (/api/clubs/...) API, the
// analytics uploads (/api/events) and the players' flushed state (/api/players/{id}) on 127.0.0.1.
// It keeps in memory only what it is sent and answers from that.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class Member
	{
		public string id;
		public DateTime created, lastSeen;
		public Dictionary<string, object> fields = new Dictionary<string, object> { { "name", "Player" } };
		public Dictionary<string, int> following = new Dictionary<string, int>();
		public HashSet<string> blocked = new HashSet<string>();
		public List<Post> wall = new List<Post>();
		public List<Donation> donations = new List<Donation>();
		public Club club;
		public int ser, prevMemberRank;
		public decimal rankBonus, prevRankBonus, mvpBonus, prevMvpBonus;
	}

	public class Post { public Member poster; public string message; public int timestamp; }

	public class Donation { public Member donor; public decimal amount; public DateTime time; public bool delivered; }

	public class Club
	{
		public string id, name, prevResult;
		public int prevRank, prevChallengeScore;
		public List<Member> members = new List<Member>();
		public Dictionary<Member, int> points = new Dictionary<Member, int>(), prevPoints = new Dictionary<Member, int>();
		public Dictionary<Member, int> challenge = new Dictionary<Member, int>(), prevChallenge = new Dictionary<Member, int>();
		public int Score { get { return points.Values.Sum(); } }
		public int PrevScore { get { return prevPoints.Values.Sum(); } }
	}

	public class Server
	{
		public readonly int port;
		public int clubCapacity = 30;
		public decimal rewardMultiplier = 1;
		public readonly List<string> log = new List<string>();
		public readonly List<string> events = new List<string>();
		public readonly Dictionary<string, string> players = new Dictionary<string, string>();
		public DateTime day = DateTime.UtcNow.Date;
		int dayOffset, lastStamp;
		HttpListener listener;
		readonly Dictionary<string, Member> users = new Dictionary<string, Member>(), ids = new Dictionary<string, Member>();
		readonly List<Club> clubs = new List<Club>();
		static readonly decimal[] RankRewards = { 50000, 25000, 12500, 7500, 5000, 2500, 2500, 2500, 2500, 2500 };
		static readonly decimal[] MvpRewards = { 10000, 5000, 2500 };
		static readonly string[] ProfileKeys = { "name", "location", "fbid", "avatar", "balance", "win", "achievement_level", "vip", "vip_points", "level", "experience", "current_balance" };

		public Server(int port)
		{
			this.port = port;
			string[] names = { "High Rollers", "Lucky Sevens", "Jackpot Hunters", "Reel Friends" };
			for (int i = 0; i < names.Length; i++)
			{
				clubs.Add(new Club { id = "c" + (i + 1), name = names[i] });
			}
		}

		/// <summary>GAME_SERVER_PORT, 5080 when unset.</summary>
		public static int PortSetting()
		{
			string value = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			return string.IsNullOrEmpty(value) ? 5080 : int.Parse(value);
		}

		DateTime Now { get { return DateTime.UtcNow.AddDays(dayOffset); } }

		public void Start()
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			if (listener != null)
			{
				listener.Close();
			}
		}

		/// <summary>Ends the club day now, as midnight would.</summary>
		public void RollOver()
		{
			lock (this)
			{
				dayOffset++;
				CatchUpDay();
			}
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			Dictionary<string, object> answer;
			int status = 200;
			try
			{
				var p = new Dictionary<string, string>();
				foreach (string key in request.QueryString.AllKeys)
				{
					if (key != null) p[key] = request.QueryString[key];
				}
				string body = new StreamReader(request.InputStream).ReadToEnd();
				if (body.Trim().Length > 0)
				{
					foreach (JsonProperty prop in JsonDocument.Parse(body).RootElement.EnumerateObject())
					{
						p[prop.Name] = prop.Value.ValueKind == JsonValueKind.Array ? string.Join(",", prop.Value.EnumerateArray()) : prop.Value.ToString();
					}
				}
				string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
				lock (this)
				{
					log.Add(request.HttpMethod + " " + request.Url.AbsolutePath);
					CatchUpDay();
					if (path.Length >= 3 && path[0] == "api" && path[1] == "social") answer = Social(request.HttpMethod, path[2], p);
					else if (path.Length == 3 && path[0] == "api" && path[1] == "clubs") answer = Clubs(request.HttpMethod, Uri.UnescapeDataString(path[2]), request.Headers["X-User-Id"], p);
					else if (request.HttpMethod == "POST" && path.Length == 2 && path[0] == "api" && path[1] == "events") { events.Add(body); answer = Ok(); }
					else if (request.HttpMethod == "POST" && path.Length == 3 && path[0] == "api" && path[1] == "players") { players[Uri.UnescapeDataString(path[2])] = body; answer = Ok(); }
					else
					{
						status = 404;
						answer = Fail("Not found");
					}
				}
			}
			catch (Exception e)
			{
				status = 400;
				answer = Fail(e.Message);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
			try
			{
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine("GameServer: answer not sent: " + e.Message);
			}
		}

		static Dictionary<string, object> Ok()
		{
			return new Dictionary<string, object> { { "success", true }, { "errors", new List<object>() } };
		}

		static Dictionary<string, object> Fail(string error)
		{
			return new Dictionary<string, object> { { "success", false }, { "errors", new List<object> { error } } };
		}

		Member User(string user)
		{
			if (!users.TryGetValue(user, out Member member))
			{
				member = new Member { id = "m" + (ids.Count + 1), created = Now };
				users[user] = member;
				ids[member.id] = member;
			}
			member.lastSeen = Now;
			return member;
		}

		/// <summary>The client's hash: MD5 of the values of all parameters but fields and hsh, by sorted key.</summary>
		static string Hash(Dictionary<string, string> p)
		{
			List<string> keys = p.Keys.Where(k => k != "fields" && k != "hsh").ToList();
			keys.Sort();
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(string.Concat(keys.Select(k => p[k]))));
			return Convert.ToHexString(hash).ToLowerInvariant();
		}

		#region Social

		Dictionary<string, object> Social(string method, string obj, Dictionary<string, string> p)
		{
			if (!p.TryGetValue("user_id", out string user) || user.Trim().Length == 0) return Fail("Missing user_id");
			if (p.ContainsKey("hsh") && p["hsh"] != Hash(p)) return Fail("Bad hash");
			Member me = User(user);
			if (p.ContainsKey("ser")) me.ser = Math.Max(me.ser, int.Parse(p["ser"]));
			string memberId = p.TryGetValue("membership_id", out string id) && id != "me" ? id : me.id;
			if (!ids.TryGetValue(memberId, out Member target)) return Fail("No such member");
			Dictionary<string, object> ok = Ok();
			ok["ser"] = me.ser;
			switch (obj)
			{
			case "profile":
				if (method != "GET")
				{
					foreach (string key in ProfileKeys.Where(p.ContainsKey))
					{
						me.fields[key] = key == "name" || key == "location" || key == "fbid" ? p[key] : decimal.Parse(p[key], CultureInfo.InvariantCulture);
					}
				}
				return Profile(target, me);
			case "follows":
				if (target == me) return Fail("Cannot follow yourself");
				if (method == "DELETE") me.following.Remove(target.id);
				else me.following[target.id] = p.ContainsKey("vip_points_gifted") ? int.Parse(p["vip_points_gifted"]) : me.following.GetValueOrDefault(target.id);
				return ok;
			case "blocks":
				if (method == "DELETE") me.blocked.Remove(target.id);
				else if (target != me)
				{
					me.blocked.Add(target.id);
					me.following.Remove(target.id);
					target.following.Remove(me.id);
				}
				return Profile(me, me);
			case "wall_posts":
				if (method == "DELETE")
				{
					target.wall.RemoveAll(w => w.timestamp.ToString() == p["timestamp"] && (target == me || w.poster == me));
					return ok;
				}
				if (target.blocked.Contains(me.id)) return Fail("Blocked");
				lastStamp = Math.Max(lastStamp + 1, (int)(Now - DateTime.UnixEpoch).TotalSeconds);
				target.wall.Insert(0, new Post { poster = me, message = p["message"], timestamp = lastStamp });
				return Profile(target, me);
			case "donations":
				if (method != "GET")
				{
					decimal amount = decimal.Parse(p["amount"], CultureInfo.InvariantCulture);
					if (amount <= 0 || target == me) return Fail("Invalid donation");
					target.donations.Add(new Donation { donor = me, amount = amount, time = Now });
				}
				return Profile(target, me);
			case "online":
				List<Member> online = ids.Values.Where(x => x != me && (Now - x.lastSeen).TotalMinutes < 5 && !x.blocked.Contains(me.id) && !me.blocked.Contains(x.id)).ToList();
				ok["online"] = online.Select(x => (object)Membership(x, me)).ToList();
				ok["count"] = online.Count;
				return ok;
			case "reset":
				string[] fields = p.ContainsKey("fields") ? p["fields"].Split(',') : new[] { "followers", "following", "blocked", "wall_posts", "donations" };
				if (fields.Contains("followers")) foreach (Member x in ids.Values) x.following.Remove(me.id);
				if (fields.Contains("following")) me.following.Clear();
				if (fields.Contains("blocked")) me.blocked.Clear();
				if (fields.Contains("wall_posts")) me.wall.Clear();
				if (fields.Contains("donations")) me.donations.Clear();
				return ok;
			case "migrate":
				if (p.TryGetValue("from_user_id", out string from) && users.TryGetValue(from, out Member old) && old != me)
				{
					users.Remove(from);
					ids.Remove(me.id);
					users[user] = old;
					me = old;
				}
				return Profile(me, me);
			}
			return Fail("Unknown object " + obj);
		}

		Dictionary<string, object> Profile(Member target, Member me)
		{
			var related = new HashSet<Member>();
			Func<Member, object> pub = x =>
			{
				if (x != me) related.Add(x);
				return x == me ? "me" : x.id;
			};
			Dictionary<string, object> ok = Ok();
			ok["ser"] = me.ser;
			ok["membership"] = Membership(target, me);
			ok["followers"] = ids.Values.Where(x => x.following.ContainsKey(target.id)).Select(pub).ToList();
			ok["following"] = target.following.Select(f => (object)new Dictionary<string, object> { { "following", pub(ids[f.Key]) }, { "vip_points_gifted", f.Value } }).ToList();
			ok["wall_posts"] = target.wall.Select(w => (object)new Dictionary<string, object> { { "poster", pub(w.poster) }, { "message", w.message }, { "timestamp", w.timestamp } }).ToList();
			ok["lifetime_donors"] = Donors(target.donations, "lifetime", pub);
			ok["monthly_donors"] = Donors(target.donations.Where(ThisMonth), "monthly", pub);
			ok["monthly"] = target.donations.Where(ThisMonth).Sum(d => d.amount);
			ok["total_received_donations"] = target.donations.Sum(d => d.amount);
			if (target == me)
			{
				ok["blocked"] = me.blocked.Select(b => pub(ids[b])).ToList();
				ok["blockers"] = ids.Values.Where(x => x.blocked.Contains(me.id)).Select(pub).ToList();
				List<Donation> uncollected = me.donations.Where(d => !d.delivered).ToList();
				uncollected.ForEach(d => d.delivered = true);
				ok["uncollected_donations"] = uncollected.Select(d => (object)new Dictionary<string, object> { { "donor", pub(d.donor) }, { "uncollected", d.amount } }).ToList();
				ok["rewardable_players"] = ids.Values.Where(x => x != me && (Now - x.created).TotalDays < 1 && !me.following.ContainsKey(x.id) && !me.blocked.Contains(x.id)).Take(20).Select(pub).ToList();
			}
			else if (target.blocked.Contains(me.id))
			{
				ok["blockers"] = new List<object> { target.id };
			}
			ok["related_memberships"] = related.Select(x => (object)Membership(x, me)).ToList();
			return ok;
		}

		bool ThisMonth(Donation d)
		{
			return d.time.Year == Now.Year && d.time.Month == Now.Month;
		}

		static List<object> Donors(IEnumerable<Donation> donations, string key, Func<Member, object> pub)
		{
			return donations.GroupBy(d => d.donor).OrderByDescending(g => g.Sum(d => d.amount))
				.Select(g => (object)new Dictionary<string, object> { { "donor", pub(g.Key) }, { key, g.Sum(d => d.amount) } }).ToList();
		}

		Dictionary<string, object> Membership(Member x, Member me)
		{
			var data = new Dictionary<string, object>(x.fields);
			data["m_id"] = x.id;
			data["me"] = x == me;
			data["total_received_donations"] = x.donations.Sum(d => d.amount);
			if (x.club != null)
			{
				data["club_name"] = x.club.name;
				data["club_public_id"] = x.club.id;
				data["club_previous_rank"] = x.club.prevRank;
				data["member_previous_rank"] = x.prevMemberRank;
			}
			return data;
		}

		#endregion

		#region Clubs

		Dictionary<string, object> Clubs(string method, string user, string signedIn, Dictionary<string, string> p)
		{
			if (signedIn != user) return Fail("Not signed in as " + user);
			Member me = User(user);
			Club club = me.club ?? Join(me, clubs.OrderBy(c => c.members.Count).First());
			Dictionary<string, object> ok = Ok();
			if (method == "GET" && p.ContainsKey("club_id"))
			{
				Club other = clubs.Find(c => c.id == p["club_id"]);
				if (other == null) return Fail("No such club");
				ClubData(ok, other, me);
				return ok;
			}
			if (method == "GET")
			{
				ok["leaderboard_rank"] = Ranked().IndexOf(club) + 1;
				ok["leaderboard_top"] = Ranked().Take(10).Select(c => (object)new Dictionary<string, object> { { "public_id", c.id }, { "name", c.name }, { "score", c.Score } }).ToList();
				ok["previous_leaderboard_top"] = clubs.Where(c => c.prevRank > 0).OrderBy(c => c.prevRank).Take(10)
					.Select(c => (object)new Dictionary<string, object> { { "public_id", c.id }, { "name", c.name }, { "previous_score", c.PrevScore } }).ToList();
				return ok;
			}
			if (p.ContainsKey("join_club_id") && p["join_club_id"] != club.id)
			{
				Club other = clubs.Find(c => c.id == p["join_club_id"]);
				if (other == null) return Fail("No such club");
				if (other.members.Count >= clubCapacity) return Fail("Club is full");
				club = Join(me, other);
			}
			int points = p.ContainsKey("contribution") ? int.Parse(p["contribution"]) : 0;
			int challengePoints = p.ContainsKey("challenge_contribution") ? int.Parse(p["challenge_contribution"]) : 0;
			if (points < 0 || challengePoints < 0) return Fail("Invalid contribution");
			club.points[me] = club.points.GetValueOrDefault(me) + points;
			club.challenge[me] = club.challenge.GetValueOrDefault(me) + challengePoints;
			ClubData(ok, club, me);
			ok["rank_bonus"] = me.rankBonus;
			ok["previous_rank_bonus"] = me.prevRankBonus;
			ok["reward_multiplier"] = rewardMultiplier;
			ok["previous_leaderboard_rank"] = club.prevRank;
			ok["ranked_on"] = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			ok["server_epoch"] = (int)(Now - DateTime.UnixEpoch).TotalSeconds;
			Club oppo = Opponent(club);
			var challenge = new Dictionary<string, object>
			{
				{ "club_score", club.challenge.Values.Sum() }, { "oppo_club_score", oppo.challenge.Values.Sum() },
				{ "previous_day", day.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) },
				{ "previous_club_score", club.prevChallengeScore }, { "previous_oppo_club_score", oppo.prevChallengeScore },
				{ "previous_contribution", club.prevChallenge.GetValueOrDefault(me) }
			};
			if (club.prevResult != null) challenge["previous_result"] = club.prevResult;
			ok["challenge_data"] = challenge;
			return ok;
		}

		Club Join(Member me, Club club)
		{
			if (me.club != null) me.club.members.Remove(me);
			me.club = club;
			me.prevMemberRank = 0;
			club.members.Add(me);
			return club;
		}

		List<Club> Ranked()
		{
			return clubs.OrderByDescending(c => c.Score).ThenBy(c => clubs.IndexOf(c)).ToList();
		}

		Club Opponent(Club club)
		{
			return clubs[clubs.IndexOf(club) ^ 1];
		}

		void ClubData(Dictionary<string, object> data, Club club, Member me)
		{
			List<Member> order = club.members.OrderByDescending(m => club.points.GetValueOrDefault(m)).ToList();
			data["public_id"] = club.id;
			data["name"] = club.name;
			data["score"] = club.Score;
			data["previous_score"] = club.PrevScore;
			data["rank"] = Ranked().IndexOf(club) + 1;
			data["members"] = order.Select(m => (object)ClubMember(club, m, me, order.IndexOf(m) + 1)).ToList();
			data["top_previous_day"] = club.prevPoints.Where(kv => kv.Value > 0 && club.members.Contains(kv.Key)).OrderByDescending(kv => kv.Value).Take(10)
				.Select(kv => (object)ClubMember(club, kv.Key, me, order.IndexOf(kv.Key) + 1)).ToList();
		}

		Dictionary<string, object> ClubMember(Club club, Member m, Member me, int rank)
		{
			Dictionary<string, object> data = Membership(m, me);
			data["rank"] = rank;
			data["previous_rank"] = m.prevMemberRank;
			data["contribution"] = club.points.GetValueOrDefault(m);
			data["previous_contribution"] = club.prevPoints.GetValueOrDefault(m);
			data["mvp_bonus"] = m.mvpBonus;
			data["previous_mvp_bonus"] = m.prevMvpBonus;
			return data;
		}

		/// <summary>Closes every club day that has ended: ranks, rank and MVP bonuses for contributors, challenge results.</summary>
		void CatchUpDay()
		{
			while (day < Now.Date)
			{
				List<Club> ranked = Ranked();
				for (int r = 0; r < ranked.Count; r++)
				{
					Club club = ranked[r];
					club.prevRank = r + 1;
					List<Member> order = club.points.Where(kv => kv.Value > 0 && club.members.Contains(kv.Key)).OrderByDescending(kv => kv.Value).Select(kv => kv.Key).ToList();
					foreach (Member m in club.members)
					{
						m.prevRankBonus = m.rankBonus;
						m.prevMvpBonus = m.mvpBonus;
						int i = order.IndexOf(m);
						m.prevMemberRank = i + 1;
						if (i >= 0 && r < RankRewards.Length) m.rankBonus += RankRewards[r] * rewardMultiplier;
						if (i >= 0 && i < MvpRewards.Length) m.mvpBonus += MvpRewards[i] * rewardMultiplier;
					}
					club.prevPoints = club.points;
					club.points = new Dictionary<Member, int>();
					club.prevChallenge = club.challenge;
					club.prevChallengeScore = club.challenge.Values.Sum();
					club.challenge = new Dictionary<Member, int>();
				}
				foreach (Club club in clubs)
				{
					int mine = club.prevChallengeScore, theirs = Opponent(club).prevChallengeScore;
					club.prevResult = mine + theirs == 0 ? null : mine > theirs ? "won" : mine < theirs ? "lost" : "tie";
				}
				day = day.AddDays(1);
			}
		}

		#endregion
	}

	public static class Program
	{
		public static void Main()
		{
			var server = new Server(Server.PortSetting());
			server.Start();
			Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + server.port + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
