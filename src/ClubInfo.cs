/*
 * Builds one club from the server's dictionary. Scalar fields are read through JsonDictionary,
 * falling back to empty strings and zeros. The "members" and "top_previous_day" arrays become
 * ClubMember lists. userMemberInfo is the first member whose me flag is set, or null when no
 * member has it.
 */
using System.Collections.Generic;
using pririto.storage;

/// <summary>One club as the server sends it; userMemberInfo is the local player's entry when the player is a member.</summary>
public class ClubInfo
{
	public string publicId { get; private set; }

	public string name { get; private set; }

	public decimal score { get; private set; }

	public decimal prevScore { get; private set; }

	public int rank { get; set; }

	public bool isUserClub { get; set; }

	public List<ClubMember> members { get; private set; }

	public List<ClubMember> topPrevoiusDay { get; private set; }

	public ClubMember userMemberInfo { get; private set; }

	public ClubInfo(Dictionary<string, object> data)
	{
		JsonDictionary club = new JsonDictionary(data);
		publicId = club.getString("public_id", string.Empty);
		name = club.getString("name", string.Empty);
		score = club.getDecimal("score", 0);
		prevScore = club.getDecimal("previous_score", 0);
		rank = club.getInt("rank", 0);
		members = LoadMembers(data, "members");
		topPrevoiusDay = LoadMembers(data, "top_previous_day");
		userMemberInfo = members.Find(member => member.me);
	}

	private static List<ClubMember> LoadMembers(Dictionary<string, object> data, string key)
	{
		List<ClubMember> list = new List<ClubMember>();
		object entries;
		// A missing key, or a value that is not a list, leaves the list empty, so members and
		// topPrevoiusDay are never null.
		if (data.TryGetValue(key, out entries) && entries is List<object>)
		{
			foreach (object entry in (List<object>)entries)
			{
				ClubMember member = new ClubMember();
				member.LoadData(entry as Dictionary<string, object>);
				list.Add(member);
			}
		}
		return list;
	}
}
