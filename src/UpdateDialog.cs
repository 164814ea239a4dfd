using Eagle.UI;
using UnityEngine;

/// <summary>
/// Tells the player that a newer client is required; it stays open, so the game goes no further.
/// </summary>
public class UpdateDialog : MonoBehaviour
{
	static UpdateDialog opened;

	public static void Open()
	{
		if (IsOpened())
		{
			return;
		}
		opened = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(false), "UIs/Shareds/Update Dialog UI").GetComponent<UpdateDialog>();
	}

	public static bool IsOpened()
	{
		return opened != null;
	}
}
