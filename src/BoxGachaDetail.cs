using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The box gacha's contents over its tile, a page for the top (0) and one for each rarity's items;
/// after a reset it lets the tile's draw buttons draw again.
/// </summary>
public class BoxGachaDetail : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> pages = new List<GameObject>();

	public Gacha Gacha { get; set; }

	public void Open(int initPosition)
	{
		for (var i = 0; i < pages.Count; i++)
		{
			pages[i].SetActive(i == initPosition);
		}
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void OnResetGacha()
	{
		Gacha.OnResetGacha();
	}
}
