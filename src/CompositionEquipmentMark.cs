using UnityEngine;

/// <summary>
/// The mark on an item icon that tells where the item is worn; no sprite hides it.
/// </summary>
public class CompositionEquipmentMark : MonoBehaviour
{
	[SerializeField] UISprite markSprite;

	public void SetSpriteName(string spriteName)
	{
		markSprite.spriteName = spriteName;
		markSprite.enabled = !string.IsNullOrEmpty(spriteName);
	}
}
