using UnityEngine;

/// <summary>
/// The club in hand; a tap opens the club table.
/// </summary>
public class ClubSelector : MonoBehaviour
{
	[SerializeField] private UILabel clubLabel;

	public void SetClub(GolfClubEnum club)
	{
		clubLabel.text = club.ToString();
	}

	void OnClick()
	{
		SendMessageUpwards("ShowClubTable");
	}
}
