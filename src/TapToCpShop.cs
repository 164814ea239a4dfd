using Eagle;
using UnityEngine;

/// <summary>
/// A tap opens the CP shop.
/// </summary>
public class TapToCpShop : MonoBehaviour
{
	public void OnClick()
	{
		SceneSelector.LoadItemShop(ShopHUD.Mode.CPShop);
	}
}
