/*
 * A hole selection button that tints its Background sprite blue, gray when locked, or red when
 * unlocked but out of stamina. A click confirms the hole whose master data matches holeId.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using Eagle.UI;

public class HoleButton : MonoBehaviour
{
	public MainMenuController controller;
	public int holeId;
	private UISlicedSprite background;
	private bool locked = false;
	private bool outOfStamina = false;

	void Awake()
	{
		// Needs a child named "Background" with a UISlicedSprite, or Lock and Unlock have no
		// sprite to tint.
		background = transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		background.color = Color.blue;
	}

	private void OnClick()
	{
		// Locked or out-of-stamina buttons ignore clicks.
		if(locked || outOfStamina) {
			return;
		}

		HoleTable holeTable = MasterDataManager.Instance.Get<HoleTable>();
		HOLE_DATA holeData = holeTable.Get(holeId);
		CharacterHoleInfo.ConfirmHole(holeData);
	}

	public void Lock()
	{
		locked = true;
		background.color = Color.gray;
	}

	public void Unlock()
	{
		locked = false;
		// Unlocking restores red rather than blue if stamina is marked as out.
		background.color = outOfStamina ? Color.red : Color.blue;
	}
}
