/*
 * Shows the sub-slots for one attach point: the panel sprite for that point is made visible by
 * alpha, and each sub-slot is opened, locked or disabled from a list of opening levels. Show and
 * Hide play the tweeners on the panel and its draggable child forward or back. OnFinishTween flips
 * isActive and deactivates the object when the flag becomes false.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using System.Collections.Generic;

public class LockerSubSlotPanel:Eagle.UI.UIBehaviour
{
	private bool isActive = false;

	[SerializeField]
    private UISprite panelTopsSpr;
    [SerializeField]
    private UISprite panelBottomSpr;
    [SerializeField]
    private UISprite panelHeadSpr;
    [SerializeField]
    private UISprite panelHandSpr;
    [SerializeField]
    private UISprite panelShoesSpr;
    [SerializeField]
    private UISprite panelClubSpr;
    [SerializeField]
	private UISprite panelAcceSpr;

	[SerializeField]
	private LockerSubSlot[] subSlots;

	private UITweener[] tweeners;
	private UITweener[] dragPanelTweeners;

	void Awake()
	{
		this.tweeners = this.gameObject.GetComponents<UITweener>();

		this.dragPanelTweeners = base.transform.FindChild ("Slot DraggablePanel").GetComponents<UITweener>();

		this.SetSubSlotAttachPoint(NewLockerHUD.initalAttachPoint);

		this.Hide();
	}

	public void SetSubSlotAttachPoint(ATTACH_POINT attachPoint)
	{
		this.panelTopsSpr.alpha = (attachPoint == ATTACH_POINT.UPPER_BODY) ? 1f : 0f;
		this.panelBottomSpr.alpha = (attachPoint == ATTACH_POINT.LOWER_BODY) ? 1f : 0f;
		this.panelHeadSpr.alpha = (attachPoint == ATTACH_POINT.HEAD) ? 1f : 0f;
		this.panelHandSpr.alpha = (attachPoint == ATTACH_POINT.HANDS) ? 1f : 0f;
		this.panelShoesSpr.alpha = (attachPoint == ATTACH_POINT.FEET) ? 1f : 0f;
		this.panelClubSpr.alpha = (attachPoint == ATTACH_POINT.CLUB) ? 1f : 0f;
		this.panelAcceSpr.alpha = (attachPoint == ATTACH_POINT.ACCESSORY) ? 1f : 0f;
	}

	public void SetSubSlotBg(int level, List<int> openedLevels, ATTACH_POINT attachPoint)
	{
		// Slot i is opened or locked by openedLevels[i], and slots beyond the list are disabled.
		// Example: five slots and levels [5, 20] check slots 0 and 1 against 5 and 20 and disable
		// slots 2 to 4.
		for (int i = 0; i < subSlots.Length; i++)
		{
			var subSlot = subSlots[i];
			if (i < openedLevels.Count)
			{
				subSlot.SetBg(level, openedLevels[i],attachPoint);
			}
			else
			{
				subSlot.SetDisable();
			}
		}
	}

	public void ClearSubslotPanel()
	{
		foreach (var subSlot in subSlots)
		{
			subSlot.SetItem( null );
		}
	}

	public void SetSubslotPanel(int index, CharacterItemInfo item)
	{
		// An out-of-range index is ignored.
		if (index >= 0 && index < this.subSlots.Length)
		{
			this.subSlots[index].SetItem(item);
		}
	}
	
	public void Show()
	{
		// Show leaves isActive false before playing and Hide leaves it true. One later
		// OnFinishTween call then sets the flag to true after Show, and to false after Hide, which
		// also deactivates the panel.
		if (this.isActive == true)
		{
			this.OnFinishTween();
		}

        this.gameObject.SetActive(true);

		foreach (var t in this.tweeners)
		{
			t.Play(true);
		}

		foreach (var t in this.dragPanelTweeners)
		{
			t.Play(true);
		}
	}
	
	public void Hide()
	{
		if (this.isActive == false)
		{
			this.OnFinishTween();
		}

		foreach (var t in this.tweeners)
		{
			t.Play(false);
		}

		foreach (var t in this.dragPanelTweeners)
		{
			t.Play(false);
		}
	}
	
	public void OnFinishTween()
	{
		this.isActive = !this.isActive;

		if (this.isActive == false)
		{
			this.gameObject.SetActive(false);
		}
	}
}
