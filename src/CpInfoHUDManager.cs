using Eagle.UI;

/// <summary>
/// The panel that tells about CP, the paid currency, over the 2D UI.
/// </summary>
public static class CpInfoHUDManager
{
	public static void ShowPanel()
	{
		UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(false), "UIs/CpInfoUI/CpInfo HUD");
	}
}
