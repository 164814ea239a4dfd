/*
 * Holds the seven equipment slot widgets of the locker's main menu, one per attach point, and
 * passes each call on to all of them. Awake finds each slot child by its attach-point name and
 * then sets a ready flag. Start hands the upper-body slot to the tutorial state machine when one
 * exists. SetBgMode switches every slot between main and sub backgrounds, SetMainMenuPanel fills
 * each slot from one equipment record, and SetItemChange leaves at most one slot showing the
 * change marker.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class LockerMainMenuPanel:Eagle.UI.UIBehaviour
{
    /// <summary>
    /// Each slot keeps both its GameObject and its LockerMainMenuParts; Awake overwrites the
    /// serialized components with those found on the named children.
    /// </summary>
    private GameObject topsPartsObj = null;
	[SerializeField]
	private LockerMainMenuParts topsParts;
    private GameObject bottomPartsObj = null;
	[SerializeField]
	private LockerMainMenuParts bottomParts;
    private GameObject headPartsObj = null;
	[SerializeField]
	private LockerMainMenuParts headParts;
    private GameObject handPartsObj = null;
	[SerializeField]
	private LockerMainMenuParts handParts;
    private GameObject shoesPartsObj = null;
	[SerializeField]
	private LockerMainMenuParts shoesParts;
    private GameObject clubPartsObj = null;
	[SerializeField]
	private LockerMainMenuParts clubParts;
    private GameObject accePartsObj = null;
	[SerializeField]
	private LockerMainMenuParts acceParts;
    /// <summary>
    /// Set last in Awake, so SetBgMode ignores calls made before every slot lookup has finished.
    /// </summary>
    private bool isReady = false;

	void Awake()
	{
        // FindChild gives null for a missing child, so a renamed child throws a
        // NullReferenceException here and isReady stays false.
        this.topsPartsObj = base.transform.FindChild("UPPER_BODY").gameObject;
        this.topsParts = this.topsPartsObj.GetComponent<LockerMainMenuParts>();
        this.bottomPartsObj = base.transform.FindChild("LOWER_BODY").gameObject;
        this.bottomParts = this.bottomPartsObj.GetComponent<LockerMainMenuParts>();
        this.headPartsObj = base.transform.FindChild("HEAD").gameObject;
        this.headParts = this.headPartsObj.GetComponent<LockerMainMenuParts>();
        this.handPartsObj = base.transform.FindChild("HANDS").gameObject;
        this.handParts = this.handPartsObj.GetComponent<LockerMainMenuParts>();
        this.shoesPartsObj = base.transform.FindChild("FEET").gameObject;
        this.shoesParts = this.shoesPartsObj.GetComponent<LockerMainMenuParts>();
        this.clubPartsObj = base.transform.FindChild("CLUB").gameObject;
        this.clubParts = this.clubPartsObj.GetComponent<LockerMainMenuParts>();
        this.accePartsObj = base.transform.FindChild("ACCESSORY").gameObject;
        this.acceParts = this.accePartsObj.GetComponent<LockerMainMenuParts>();

        this.isReady = true;
	}

	void Start()
	{
		// The variable is published only when the tutorial manager has a state machine; with none,
		// Start does nothing.
		if (TutorialManager.Instance.Fsm != null) {
			this.SetFsmVariables ();
		}
	}

	private void SetFsmVariables () {
		var globalVariables = TutorialManager.Instance.Fsm.FsmVariables;
		// The string must match the global variable's name in the tutorial state machine.
		globalVariables.GetFsmGameObject ("topsPartsObj").Value = this.topsPartsObj;
	}

    /// <summary>
    /// Passes each slot its own attach point so the slot can pick the matching background. When
    /// isMain is false, the first six slots also receive ResetInfo by SendMessage, which calls a
    /// method of that name on the components of the slot's object.
    /// </summary>
    public void SetBgMode(bool isMain)
    {
        if (this.isReady == false)
        {
            return;
        }
        this.topsParts.SetBgMode(isMain, ATTACH_POINT.UPPER_BODY);
        this.bottomParts.SetBgMode(isMain, ATTACH_POINT.LOWER_BODY);
        this.headParts.SetBgMode(isMain, ATTACH_POINT.HEAD);
        this.handParts.SetBgMode(isMain, ATTACH_POINT.HANDS);
        this.shoesParts.SetBgMode(isMain, ATTACH_POINT.FEET);
        this.clubParts.SetBgMode(isMain, ATTACH_POINT.CLUB);
        this.acceParts.SetBgMode(isMain, ATTACH_POINT.ACCESSORY);

        if (isMain == false)
        {
			// SendMessage requires a receiver by default, so a slot object with no ResetInfo
			// method logs an error.
			this.topsParts.SendMessage("ResetInfo");
			this.bottomParts.SendMessage("ResetInfo");
			this.headParts.SendMessage("ResetInfo");
			this.handParts.SendMessage("ResetInfo");
			this.shoesParts.SendMessage("ResetInfo");
			this.clubParts.SendMessage("ResetInfo");
        }
    }

	/// <summary>
	/// Each slot gets its item only when showItem is true, but it always gets its cost total.
	/// Detail info is sent whenever an item exists, and ResetInfo follows if the item is missing or
	/// hidden. Example: UpperBody has an item and showItem is false. The icon is blanked,
	/// SetItemDetailInfo is sent, and then ResetInfo clears it.
	/// </summary>
	public void SetMainMenuPanel(CharacterEquipmentInfo equipmentInfo, bool showItem)
	{
        // Returns without changing anything if any slot reference is null, which leaves a
        // half-built panel as it was.
        if (this.headParts == null)
        {
            return;
        }
        if (this.topsParts == null)
        {
            return;
        }
        if (this.bottomParts == null)
        {
            return;
        }
        if (this.handParts == null)
        {
            return;
        }
        if (this.shoesParts == null)
        {
            return;
        }
        if (this.clubParts == null)
        {
            return;
        }
        if (this.acceParts == null)
        {
            return;
        }

        // equipmentInfo and each of its part entries are dereferenced without checks, so they must
        // not be null.
        this.topsParts.SetCharacterItemInfo(showItem ? equipmentInfo.UpperBody.MainCharacterItem : null, equipmentInfo.UpperBody.GetTotalCost());
        if (equipmentInfo.UpperBody.MainCharacterItem != null)
        {
            this.topsParts.SendMessage("SetItemDetailInfo", equipmentInfo.UpperBody.MainCharacterItem);
        }
        if (equipmentInfo.UpperBody.MainCharacterItem == null || showItem == false)
        {
            this.topsParts.SendMessage("ResetInfo");
        }

        this.bottomParts.SetCharacterItemInfo(showItem ? equipmentInfo.LowerBody.MainCharacterItem : null, equipmentInfo.LowerBody.GetTotalCost());
        if (equipmentInfo.LowerBody.MainCharacterItem != null)
        {
            this.bottomParts.SendMessage("SetItemDetailInfo", equipmentInfo.LowerBody.MainCharacterItem);
        }
        if (equipmentInfo.LowerBody.MainCharacterItem == null || showItem == false)
        {
            this.bottomParts.SendMessage("ResetInfo");
        }

        this.headParts.SetCharacterItemInfo(showItem ? equipmentInfo.Head.MainCharacterItem : null, equipmentInfo.Head.GetTotalCost());
        if (equipmentInfo.Head.MainCharacterItem != null)
        {
            this.headParts.SendMessage("SetItemDetailInfo", equipmentInfo.Head.MainCharacterItem);
        }
        if (equipmentInfo.Head.MainCharacterItem == null || showItem == false)
        {
            this.headParts.SendMessage("ResetInfo");
        }

        this.handParts.SetCharacterItemInfo(showItem ? equipmentInfo.Hands.MainCharacterItem : null, equipmentInfo.Hands.GetTotalCost());
        if (equipmentInfo.Hands.MainCharacterItem != null)
        {
			this.handParts.SendMessage("SetItemDetailInfo", equipmentInfo.Hands.MainCharacterItem);
        }
        if (equipmentInfo.Hands.MainCharacterItem == null || showItem == false)
        {
            this.handParts.SendMessage("ResetInfo");
        }

        this.shoesParts.SetCharacterItemInfo(showItem ? equipmentInfo.Feet.MainCharacterItem : null, equipmentInfo.Feet.GetTotalCost());
        if (equipmentInfo.Feet.MainCharacterItem != null)
        {
            this.shoesParts.SendMessage("SetItemDetailInfo", equipmentInfo.Feet.MainCharacterItem);
        }
        if (equipmentInfo.Feet.MainCharacterItem == null || showItem == false)
        {
            this.shoesParts.SendMessage("ResetInfo");
        }

        this.clubParts.SetCharacterItemInfo(showItem ? equipmentInfo.Club.MainCharacterItem : null, equipmentInfo.Club.GetTotalCost());
        if (equipmentInfo.Club.MainCharacterItem != null)
        {
			this.clubParts.SendMessage("SetItemDetailInfo", equipmentInfo.Club.MainCharacterItem);
        }
        if (equipmentInfo.Club.MainCharacterItem == null || showItem == false)
        {
            this.clubParts.SendMessage("ResetInfo");
        }

        this.acceParts.SetCharacterItemInfo(showItem ? equipmentInfo.Accessory.MainCharacterItem : null, equipmentInfo.Accessory.GetTotalCost());
        if (equipmentInfo.Accessory.MainCharacterItem != null)
        {
			this.acceParts.SendMessage("SetItemDetailInfo", equipmentInfo.Accessory.MainCharacterItem);
        }
        if (equipmentInfo.Accessory.MainCharacterItem == null || showItem == false)
        {
            this.acceParts.SendMessage("ResetInfo");
        }
	}

	/// <summary>
	/// Clears the change marker on all seven slots first, then sets the slot matching attachPoint
	/// to inchange, so at most one slot shows the marker. Example: SetItemChange(HANDS, true) turns
	/// off every slot and then turns hands back on. An attach point outside the seven cases leaves
	/// every slot off.
	/// </summary>
	public void SetItemChange(ATTACH_POINT attachPoint, bool inchange)
	{
        if (this.headParts == null)
        {
            return;
        }
        if (this.topsParts == null)
        {
            return;
        }
        if (this.bottomParts == null)
        {
            return;
        }
        if (this.handParts == null)
        {
            return;
        }
        if (this.shoesParts == null)
        {
            return;
        }
        if (this.clubParts == null)
        {
            return;
        }
        if (this.acceParts == null)
        {
            return;
        }

        this.headParts.SetItemChange(false);
        this.topsParts.SetItemChange(false);
        this.bottomParts.SetItemChange(false);
        this.handParts.SetItemChange(false);
        this.shoesParts.SetItemChange(false);
        this.clubParts.SetItemChange(false);
        this.acceParts.SetItemChange(false);

		switch (attachPoint)
		{
			case ATTACH_POINT.HEAD:
				this.headParts.SetItemChange(inchange);
				break;
			case ATTACH_POINT.UPPER_BODY:
				this.topsParts.SetItemChange(inchange);
				break;
			case ATTACH_POINT.LOWER_BODY:
				this.bottomParts.SetItemChange(inchange);
				break;
			case ATTACH_POINT.HANDS:
				this.handParts.SetItemChange(inchange);
				break;
			case ATTACH_POINT.FEET:
				this.shoesParts.SetItemChange(inchange);
				break;
			case ATTACH_POINT.CLUB:
				this.clubParts.SetItemChange(inchange);
				break;
			case ATTACH_POINT.ACCESSORY:
				this.acceParts.SetItemChange(inchange);
				break;
		}
	}
}
