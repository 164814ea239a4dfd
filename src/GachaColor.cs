/*
 * Fixed UI colours for box stock labels and for rarity backgrounds and labels.
 */
using UnityEngine;

public class GachaColor {
	public static readonly Color normal		= new Color32(255, 255, 255, 255);
	public static readonly Color max		= new Color32(255,  98, 131, 255);
	public static readonly Color none		= new Color32(102, 239, 255, 255);

	public static readonly Color[] rarityBG	= new Color[] {
		new Color32(255, 255, 255, 255),
		new Color32(255, 255, 255, 255),
		new Color32( 39,  51,  60, 255),
		new Color32(142,  28,  65, 255),
		new Color32( 83,  42, 101, 255)
	};

	public static readonly Color[] rarityLabel	= new Color[] {
		new Color32(255, 255, 255, 255),
		new Color32(255, 255, 255, 255),
		new Color32(199, 235, 254, 255),
		new Color32(254, 210, 208, 255),
		new Color32(230, 207, 253, 255)
	};

	public static Color Get(int remain, int total)
	{
		// remain == total is tested first, so 10/10 and even 0/0 give max, 0/10 gives none, and
		// 4/10 gives normal.
		if (remain == total) {
			return max;
		} else if (remain == 0) {
			return none;
		}

		return normal;
	}

	public static Color GetBGColor(int rarity)
	{
		// Rarity is 1-based: rarities 1 to 5 map to array entries 0 to 4.
		return rarityBG[rarity - 1];
	}

	public static Color GetLabelColor(int rarity)
	{
		return rarityLabel[rarity - 1];
	}
}
