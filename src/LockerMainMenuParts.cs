/*
 * Drives one equipment slot widget: its item icon and background, the cost label, the change
 * marker and, on slots that have them, the sub-slot used and maximum counts. SetBgMode records the
 * slot's attach point and picks sprites for main or sub mode. It then refreshes the sub-slot
 * counts from NewLockerHUD using that stored point. Awake starts the slot empty, with the change
 * marker hidden.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using System.Collections.Generic;
using System;

public class LockerMainMenuParts:Eagle.UI.UIBehaviour
{
	[SerializeField]
	private UILabel costLabel;

	[SerializeField]
	private UISprite iconBgSpr;
	[SerializeField]
	private UITexture itemIconTex;
	[SerializeField]
	private UISprite iconChangeSpr;

	[SerializeField]
	private UISprite baseBgSpr;
	[SerializeField]
	private UISprite noIconBgSpr;

	[SerializeField]
	private UILabel subSlotNumLabel;
	[SerializeField]
	private UILabel subSlotMaxNumLabel;
    [SerializeField]
    private GameObject subSlotBG;

	[SerializeField]
	private InstantiateLongPressEffect instantiatePressEffect;

	/// <summary>
	/// Tweeners on the change-marker sprite, replayed from the start each time the marker is shown.
	/// </summary>
	private UITweener[] iconChangeTwnrs;

	void Awake()
	{
        this.iconChangeTwnrs = this.iconChangeSpr.GetComponents<UITweener>();

        this.SetCharacterItemInfo(null, 0);
        this.SetItemChange(false);
	}

	/// <summary>
	/// Set only by SetBgMode and read by ReloadSubslotInfo, so counts reload for whichever point
	/// SetBgMode last received.
	/// </summary>
	Solleren.Eagle.Network.ATTACH_POINT attachPoint;
	public void SetCharacterItemInfo(CharacterItemInfo item, int totalCost)
	{
		// A null item hides the icon and background by setting alpha to zero and disables the
		// long-press effect. The cost label is updated either way, so an empty slot can still show
		// a nonzero total.
		if (item != null)
		{
			this.iconBgSpr.alpha = 1.0f;
			this.iconBgSpr.spriteName = item.GetIconBackgroundSpriteName();

			ImageLoader.LoadItemIcon(item.GetItemData().iconPath, this.itemIconTex);
			this.itemIconTex.alpha = 1.0f;

            this.instantiatePressEffect.gameObject.SetActive(true);
		}
		else
		{
			this.iconBgSpr.alpha = 0.0f;
			this.itemIconTex.alpha = 0.0f;

            this.instantiatePressEffect.gameObject.SetActive(false);
		}

		this.costLabel.text = totalCost.ToString();
	}

	public void SetItemChange(bool inchange)
	{
		if (inchange == true)
		{
			this.iconChangeSpr.alpha = 1.0f;

			foreach (var t in this.iconChangeTwnrs)
			{
				// Reset, then sampling at the current factor, puts the sprite at the tween's start
				// before Play runs it forward, so repeated calls restart the animation.
				t.Reset();
				t.Sample(t.tweenFactor, false);
				t.Play(true);
			}
		}
		else
		{
			this.iconChangeSpr.alpha = 0.0f;
		}
	}

	public void SetBgMode(bool isMain, ATTACH_POINT attachPoint)
	{
		this.attachPoint = attachPoint;

		string fileNameBase = "Mainselect Button";
		string fileNameNoitem = String.Empty;
		
		// Slots with sub-slot labels show them only in sub mode; subSlotMaxNumLabel is used
		// whenever subSlotNumLabel is present.
		if (this.subSlotNumLabel != null)
		{
			this.subSlotNumLabel.gameObject.SetActive(!isMain);
			this.subSlotMaxNumLabel.gameObject.SetActive(!isMain);
		}
		if (isMain == false)
		{
			fileNameBase = "Subselect Button";
		}

		switch (attachPoint)
		{
		case ATTACH_POINT.HEAD:
			fileNameNoitem = "Head Bg_M";
			if (isMain == false)
			{
				fileNameNoitem = "Head Bg_S";
			}
			break;
		case ATTACH_POINT.UPPER_BODY:
			fileNameNoitem = "Tops Bg_M";
			if (isMain == false)
			{
				fileNameNoitem = "Tops Bg_S";
			}
			break;
		case ATTACH_POINT.LOWER_BODY:
			fileNameNoitem = "Bottoms Bg_M";
			if (isMain == false)
			{
				fileNameNoitem = "Bottoms Bg_S";
			}
			break;
		case ATTACH_POINT.HANDS:
			fileNameNoitem = "Hands Bg_M";
			if (isMain == false)
			{
				fileNameNoitem = "Hands Bg_S";
			}
			break;
		case ATTACH_POINT.FEET:
			fileNameNoitem = "Shoes Bg_M";
			if (isMain == false)
			{
				fileNameNoitem = "Shoes Bg_S";
			}
			break;
		case ATTACH_POINT.CLUB:
			fileNameNoitem = "Clubset Bg_M";
			if (isMain == false)
			{
				fileNameNoitem = "Clubset Bg_S";
			}
			break;
		case ATTACH_POINT.ACCESSORY:
			fileNameNoitem = "Accessory Bg_M";
            if (isMain)
            {
                subSlotBG.SetActive(false);
            }
            else
            {
                fileNameNoitem = "Accessory Bg_S";
                
                // In sub mode the accessory's sub-slot background shows only when no level row
                // grants any accessory sub-slot.
                LevelTable levelTable = MasterDataManager.Instance.Get<LevelTable>();
                List<LEVEL_DATA> levelList = levelTable.All().FindAll(d => d.accessory_subslot_count != 0);
                subSlotBG.SetActive( levelList.Count == 0 );
            }
			break;
		}

		this.baseBgSpr.spriteName = fileNameBase;
		this.noIconBgSpr.spriteName = fileNameNoitem;

		this.ReloadSubslotInfo();
	}

    private static readonly Color32 defaultFontColor = new Color32(70, 43, 18, 255);
    private static readonly Color32 maxFontColor = new Color32(216, 20, 60, 255);
    public void ReloadSubslotInfo()
    {
        if (this.subSlotNumLabel == null)
        {
            return;
        }
		int used = NewLockerHUD.SubSlotItemCount(this.attachPoint);
		int count = NewLockerHUD.CanEquipSubslotCount(this.attachPoint);
		
		this.subSlotNumLabel.text = used.ToString ();
		this.subSlotMaxNumLabel.text = count.ToString ();
        
        Color32 fontColor = defaultFontColor;
        // The used count turns to the max colour only when it is full and nonzero: 3 of 3 is
        // highlighted, while 0 of 0 keeps the default colour.
        if (used == count && used > 0)
        {
            fontColor = maxFontColor;
        }
        
        this.subSlotNumLabel.color = fontColor;
    }
}
