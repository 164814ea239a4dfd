// Placeholder until Composition2HUD.cs enters the build with composition: only what SelectableItemCard names. Delete it then.
public class Composition2HUD : Eagle.UI.UIBehaviour
{
	public enum eENCHANTSTATE : byte
	{
		None,
		Normal,
		Enchant,
	}
}
