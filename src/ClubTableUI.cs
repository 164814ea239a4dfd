using UnityEngine;

/// <summary>
/// The clubs the lie allows, a button each, longest first: a tap takes that club.
/// </summary>
public class ClubTableUI : MonoBehaviour
{
	void ShowClubTable(GolfPlayer player)
	{
		var buttons = TableButtons.Clear(transform);
		TableButtons.Add(buttons, "Close", true, () => SendMessageUpwards("CloseClubTable"));
		foreach (var club in player.CurrentClubList)
		{
			var chosen = club.Club;
			TableButtons.Add(buttons, chosen.ToString(), true, () => {
				SendMessageUpwards("OnSelectGolfClub", chosen);
				SendMessageUpwards("CloseClubTable");
			});
		}
	}
}
