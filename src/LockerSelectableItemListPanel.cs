/*
 * Shows the item list's page position as current/max, for example 2/5, starting at 1/1 once Awake
 * has found the Page Label child.
 */
using UnityEngine;

public class LockerSelectableItemListPanel:Eagle.UI.UIBehaviour
{
    private GameObject pagerObj;
	[SerializeField]
	private UILabel pagerLabel;

	void Awake()
	{
		pagerObj = base.transform.FindChild("Page Label").gameObject;
        this.pagerLabel = this.pagerObj.GetComponent<UILabel>();
        this.SetItemListPanelPager(1, 1);
	}

    public void SetItemListPanelPager(int nowPage, int maxPage)
    {
        this.pagerLabel.text = nowPage.ToString() + "/" + maxPage.ToString();
    }
}
