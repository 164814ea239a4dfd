/*
 * Lays out up to fifty item-card pages in one NGUI table row and hands items to them page by page.
 * Awake clones the template page until the table has fifty and queues a reposition. It also moves
 * the table to z 30 until RemoveAllItemCard restores the saved position. AddItemCard first tries
 * pages that are already active, then activates hidden pages in table order.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class LockerSelectableItemCardTable:MonoBehaviour
{
    private const int maxPageCount = 50;
    
    private UITable uiTable;
    private GameObject itemCardRootBase;

    private Vector3 basePosition;

    void Awake()
    {
        this.uiTable = this.gameObject.GetComponent<UITable>();

        this.uiTable.columns = maxPageCount;
        GameObject itemCardRootBase = base.transform.FindChild("ItemCard Root").gameObject;
        // Starts from the current child count, so pages already in the table, the template
        // included, count toward the fifty.
        for (int count = this.uiTable.children.Count; count < maxPageCount; count++)
        {
            NGUITools.AddChild(this.transform.gameObject, itemCardRootBase);
        }
        this.uiTable.repositionNow = true;
        this.basePosition = this.transform.localPosition;
        this.transform.localPosition = new Vector3(this.basePosition.x, this.basePosition.y, 30f);
    }

	public void RemoveAllItemCard()
	{
		this.transform.localPosition = this.basePosition;
		int endIndex = this.uiTable.children.Count - 1;
        for (int index = endIndex; index >= 0; index--)
		{
			Transform tform = this.uiTable.children[index];
            LockerSelectableItemCardRoot itemCardRoot = tform.gameObject.GetComponent<LockerSelectableItemCardRoot>();
            itemCardRoot.RemoveAllItemCard();
			tform.gameObject.SetActive(false);
		}
        // hideInactive makes later table layouts skip the emptied pages.
        this.uiTable.hideInactive = true;
    }

    public void AddItemCard(CharacterItemInfo item)
    {
        foreach (Transform tform in this.uiTable.children)
        {
            if (tform.gameObject.activeInHierarchy == true)
            {
                LockerSelectableItemCardRoot itemCardRoot = tform.gameObject.GetComponent<LockerSelectableItemCardRoot>();
                if (itemCardRoot.AddItemCard(item))
                {
                    return;
                }
            }
        }
        // When every page is active and full, the item is not placed and the method returns
        // normally.
        foreach (Transform tform in this.uiTable.children)
        {
            if (tform.gameObject.activeInHierarchy == false)
            {
                tform.gameObject.SetActive(true);
                LockerSelectableItemCardRoot itemCardRoot = tform.gameObject.GetComponent<LockerSelectableItemCardRoot>();
                if (itemCardRoot.AddItemCard(item))
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Counts active pages, not cards; it checks activeInHierarchy, so no page counts while the
    /// table itself is inactive.
    /// </summary>
    public int CountOfActiveItemCardRoot()
    {
        int count = 0;
        foreach (Transform tform in this.uiTable.children)
        {
            if (tform.gameObject.activeInHierarchy == true)
            {
                count++;
            }
        }
        return count;
    }
}
