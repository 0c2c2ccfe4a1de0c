using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The members of the club the club screen shows, one row each ("rank. name points") made from
/// rowPrefab in the grid, best first.
/// </summary>
public class UIClubsBoard : MonoBehaviour
{
	public UIGrid grid;
	public UILabel rowPrefab;

	private List<GameObject> rows = new List<GameObject>();

	public void RefreshDisplay()
	{
		foreach (GameObject row in rows)
		{
			NGUITools.Destroy(row);
		}
		rows.Clear();
		ClubInfo club = UIClub.Instance.currentClubInfo;
		foreach (ClubMember member in club.members)
		{
			GameObject row = NGUITools.AddChild(grid.gameObject, rowPrefab.gameObject);
			row.GetComponent<UILabel>().text = member.rank + ". " + member.name + " " + member.contribution.ToString(Game.numberFormatInt);
			rows.Add(row);
		}
		grid.Reposition();
	}
}
