using Eagle.UI;
using UnityEngine;

/// <summary>
/// The dialog over the hole select that tells how a locked hole is unlocked: by clearing the hole
/// before it.
/// </summary>
public static class HoleUnlockInformationDialog
{
	static GameObject dialog;

	public static bool IsOpened
	{
		get { return dialog != null; }
	}

	public static void Open(int holeId)
	{
		Close();
		dialog = UIBehaviour.LoadChildUIFromPath(UIBehaviour.Find2DUiCamera(), "UIs/HoleSelectHUD/Hole Unlock Information Dialog");
		var hole = MasterDataManager.Instance.Get<HoleTable>().Get(holeId);
		dialog.transform.FindChild("Message").GetComponent<UILabel>().text = TextManager.Format("HOLE_UNLOCK_INFORMATION", hole.hole_num);
	}

	public static void Close()
	{
		if (dialog != null)
		{
			Object.Destroy(dialog);
			dialog = null;
		}
	}
}
