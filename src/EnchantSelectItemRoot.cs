/*
 * Builds the scrollable list of item cards used to choose an enchant base or material, and tracks
 * which page of that list is in view. SetItemData stores the full candidate list and the chosen
 * items, then filters, sorts and groups the list by equip slot before rebuilding the cards. Filter
 * and sort button events rebuild the cards from the stored full list, using the current state's
 * saved choices. The Base and Material states each keep their own sort and filter selection, and
 * SetState switches the buttons to that selection. LateUpdate turns the clip position into a page
 * number for the page label.
 */
using Solleren.Eagle.Network;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnchantSelectItemRoot : MonoBehaviour
{
    public enum eSELECTITEMSTATE : byte
    {
        None,
        Base,
        Material
    }

    [SerializeField]
    private Composition2ItemCardTable itemCardTable;
    [SerializeField]
    private UIPanel itemListPanel;
    [SerializeField]
    private UIDraggablePanel itemListDraggablePanel;
    [SerializeField]
    private GameObject okButton;
    [SerializeField]
    private ItemFilterButton itemFilterButton;
    [SerializeField]
    private ItemSortButton itemSortButton;
    [SerializeField]
    private Composition2ItemListBgPanel itemListBgPanel;
    [SerializeField]
    private GameObject nonEnchantLabel;
    [SerializeField]
    private int pageWidth = 540;
    [SerializeField]
    private int itemListPanelOffset = 600;
    private EnchantSelectItemRoot.eSELECTITEMSTATE currentState;
    private List<CharacterItemInfo> displayItems;
    private CompositionItem baseItem;
    private CompositionItem materialItem;
    /// <summary>
    /// Base and Material keep separate sort and filter choices, so switching state restores each
    /// state's last selection.
    /// </summary>
    private CharacterItemInfo.SortType selectedBaseSortType = CharacterItemInfo.SortType.LevelHigh;
    private CharacterItemInfo.SortType selectedMaterialSortType;
    private CharacterItemInfo.FilterType selectedBaseFilterType;
    private CharacterItemInfo.FilterType selectedMaterialFilterType;
    private int nowPage;
    private int maxPage;
    /// <summary>
    /// Shared predicates that SplitEquipItems uses to group items by main slot or sub slot.
    /// </summary>
    private static Predicate<CharacterItemInfo> IsMainEquipped = delegate(CharacterItemInfo item)
    {
        return item.IsMainSlotItem();
    };
    private static Predicate<CharacterItemInfo> IsSubEquipped = (CharacterItemInfo item) => item.IsSubSlotItem();

    private void Start()
    {
        // Clears leftover cards before the Base state is applied.
        this.Clear();
        this.SetState(EnchantSelectItemRoot.eSELECTITEMSTATE.Base);
    }

    private void LateUpdate()
    {
        // Computes the page from the horizontal clip position using integer division. With
        // pageWidth 540 and offset 600, x = 0 gives (0 - 270 + 600) / 540 = 0, x = 540 gives 1 and
        // x = 1080 gives 2. The cast truncates toward zero.
        int page = (int)(this.itemListPanel.clipRange.x - this.pageWidth / 2 + this.itemListPanelOffset) / this.pageWidth;
        if (this.nowPage != page)
        {
            this.nowPage = page;
            // Clamped to the range 1..maxPage; when maxPage is 0, the second check brings the
            // value back to 0.
            if (this.nowPage <= 0)
            {
                this.nowPage = 1;
            }
            if (this.nowPage > this.maxPage)
            {
                this.nowPage = this.maxPage;
            }
            this.itemListBgPanel.SetPageLabel(this.nowPage, this.maxPage);
        }
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
        // Handlers are added on every Show and removed on every Hide, so each Show needs a
        // matching Hide to keep a single subscription.
        this.itemFilterButton.onSelectFilter += this.OnSelectFilter;
        this.itemSortButton.onSelectSort += this.OnSelectSort;
    }

    public void Hide()
    {
        this.itemFilterButton.onSelectFilter -= this.OnSelectFilter;
        this.itemSortButton.onSelectSort -= this.OnSelectSort;
        base.gameObject.SetActive(false);
    }

    public void Clear()
    {
        this.NotEnoughRarityTextVisible(false);
        this.RemoveAllItem();
        this.displayItems = null;
    }

    public void SetState(EnchantSelectItemRoot.eSELECTITEMSTATE state)
    {
        this.currentState = state;
        switch (state)
        {
            case EnchantSelectItemRoot.eSELECTITEMSTATE.Base:
                this.itemListBgPanel.SetBgModeBase();
                // The sort button is given no entries to hide. The filter button gets the state's
                // saved filter choice and a state-specific list of filter types: four for Base and
                // two for Material.
                this.itemSortButton.SelectAndHideItems(this.selectedBaseSortType, new List<CharacterItemInfo.SortType>());
                this.itemFilterButton.SelectAndHideItems(this.selectedBaseFilterType, new List<CharacterItemInfo.FilterType>
                {
                    CharacterItemInfo.FilterType.Club,
                    CharacterItemInfo.FilterType.Accessory,
                    CharacterItemInfo.FilterType.UnderRarity2,
                    CharacterItemInfo.FilterType.NoSkill
                });
                break;
            case EnchantSelectItemRoot.eSELECTITEMSTATE.Material:
                this.itemListBgPanel.SetBgModeMaterial();
                this.itemSortButton.SelectAndHideItems(this.selectedMaterialSortType, new List<CharacterItemInfo.SortType>());
                this.itemFilterButton.SelectAndHideItems(this.selectedMaterialFilterType, new List<CharacterItemInfo.FilterType>
                {
                    CharacterItemInfo.FilterType.UnderRarity2,
                    CharacterItemInfo.FilterType.Skill
                });
                break;
        }
        // The scroll goes back to the start whenever the state changes.
        this.ResetScrollPosition();
    }

    public void SetItemData(List<CharacterItemInfo> displayItems, CompositionItem baseItem = null, CompositionItem materialItem = null)
    {
        this.displayItems = displayItems;
        this.baseItem = baseItem;
        this.materialItem = materialItem;
        // displayItems keeps the reference that was passed in; the cards are built from the
        // filtered, sorted and grouped result of DisplaySort.
        this.SetItemDataByCharacterItemInfos(this.DisplaySort(displayItems));
    }

    public void UpdateItemData(CompositionItem materialItem)
    {
        // Reads the base item's skill code first, so a base item must already have been set
        // through SetItemData.
        int _usedSkillCode = this.baseItem.itemMaster.skillCode;
        bool _isBaseSelecting = this.currentState == EnchantSelectItemRoot.eSELECTITEMSTATE.Base;
        this.materialItem = materialItem;
        // Existing cards are updated in place rather than rebuilt, using the Normal state and -1
        // for both of the last two arguments.
        this.displayItems.ForEach(delegate(CharacterItemInfo item)
        {
            this.itemCardTable.UpdateItemCard(item, this.GetSelectedId(item), _usedSkillCode, _isBaseSelecting, false, Composition2HUD.eENCHANTSTATE.Normal, -1, -1);
        });
    }

    private void SetItemDataByCharacterItemInfos(List<CharacterItemInfo> displyaItems)
    {
        // These stay -1 when no base item is set; otherwise the base item's skill code, attach
        // point, level and rarity are passed to every card.
        int usedSkillCode = -1;
        int usedAttachPoint = -1;
        int usedItemLevel = -1;
        int usedItemRarity = -1;
        if (this.baseItem != null)
        {
            usedSkillCode = this.baseItem.itemMaster.skillCode;
            usedAttachPoint = this.baseItem.itemMaster.attachPoint;
            usedItemLevel = this.baseItem.characterItem.Level;
            usedItemRarity = this.baseItem.itemMaster.rarity;
        }
        if (this.baseItem != null && this.currentState == EnchantSelectItemRoot.eSELECTITEMSTATE.Material)
        {
            usedAttachPoint = this.baseItem.itemMaster.attachPoint;
        }
        bool _isBaseSelecting = this.currentState == EnchantSelectItemRoot.eSELECTITEMSTATE.Base;
        bool isCostOver = false;
        this.RemoveAllItem();
        // An empty list shows the label and adds no cards.
        this.NotEnoughRarityTextVisible(displyaItems.Count == 0);
        if (displyaItems.Count != 0)
        {
            displyaItems.ForEach(delegate(CharacterItemInfo item)
            {
                this.itemCardTable.AddItemCard(item, this.GetSelectedId(item), usedSkillCode, usedAttachPoint, _isBaseSelecting, isCostOver, Composition2HUD.eENCHANTSTATE.Enchant, 
                    usedItemLevel, usedItemRarity);
            });
        }
        // The page count is recomputed after the cards are rebuilt.
        this.UpdatePageLabel();
    }

    private int GetSelectedId(CharacterItemInfo item)
    {
        // Returns 1 for the card whose Id matches the chosen material and -1 for every other card,
        // or -1 for all cards when no material is chosen.
        if (this.materialItem == null)
        {
            return -1;
        }
        return (this.materialItem.characterItem.Id != item.Id) ? -1 : 1;
    }

    public void ResetScrollPosition()
    {
        this.itemListDraggablePanel.ResetPosition();
    }

    private void OnSelectFilter(CharacterItemInfo.FilterType type)
    {
        // Starts from the full stored list each time, so a new filter replaces the previous one
        // instead of narrowing it; the state's saved sort is applied as well.
        List<CharacterItemInfo> filteredItemList = this.displayItems;
        EnchantSelectItemRoot.eSELECTITEMSTATE state = this.currentState;
        // In any state other than Base or Material, the list is shown unfiltered.
        if (state != EnchantSelectItemRoot.eSELECTITEMSTATE.Base)
        {
            if (state == EnchantSelectItemRoot.eSELECTITEMSTATE.Material)
            {
                this.selectedMaterialFilterType = type;
                filteredItemList = this.GetFilteredAndSortedItems(filteredItemList, this.selectedMaterialSortType, type);
            }
        }
        else
        {
            this.selectedBaseFilterType = type;
            filteredItemList = this.GetFilteredAndSortedItems(filteredItemList, this.selectedBaseSortType, type);
        }
        // Unlike SetItemData, this path does not regroup the result by equip slot.
        this.SetItemDataByCharacterItemInfos(filteredItemList);
        this.ResetScrollPosition();
    }

    private void OnSelectSort(CharacterItemInfo.SortType type)
    {
        // Mirrors OnSelectFilter with the roles swapped: the new sort is saved and combined with
        // the state's saved filter.
        List<CharacterItemInfo> sortedItemList = this.displayItems;
        switch (this.currentState)
        {
            case EnchantSelectItemRoot.eSELECTITEMSTATE.Base:
                this.selectedBaseSortType = type;
                sortedItemList = this.GetFilteredAndSortedItems(sortedItemList, type, this.selectedBaseFilterType);
                break;
            case EnchantSelectItemRoot.eSELECTITEMSTATE.Material:
                this.selectedMaterialSortType = type;
                sortedItemList = this.GetFilteredAndSortedItems(sortedItemList, type, this.selectedMaterialFilterType);
                break;
        }
        this.SetItemDataByCharacterItemInfos(sortedItemList);
        this.ResetScrollPosition();
    }

    private List<CharacterItemInfo> DisplaySort(List<CharacterItemInfo> list)
    {
        List<CharacterItemInfo> sortedList = new List<CharacterItemInfo>();
        // Base lists main-slot items first, then sub-slot items, then the rest; Material puts the
        // unequipped rest first. Any other state returns an empty list.
        switch (this.currentState)
        {
            case EnchantSelectItemRoot.eSELECTITEMSTATE.Base:
                list = this.GetFilteredAndSortedItems(list, this.selectedBaseSortType, this.selectedBaseFilterType);
                List<List<CharacterItemInfo>> splitItems = this.SplitEquipItems(list);
                sortedList.AddRange(splitItems[0]);
                sortedList.AddRange(splitItems[1]);
                sortedList.AddRange(splitItems[2]);
                break;
            case EnchantSelectItemRoot.eSELECTITEMSTATE.Material:
                list = this.GetFilteredAndSortedItems(list, this.selectedMaterialSortType, this.selectedMaterialFilterType);
                splitItems = this.SplitEquipItems(list);
                sortedList.AddRange(splitItems[2]);
                sortedList.AddRange(splitItems[0]);
                sortedList.AddRange(splitItems[1]);
                break;
        }
        return sortedList;
    }

    private List<CharacterItemInfo> GetFilteredAndSortedItems(List<CharacterItemInfo> list, CharacterItemInfo.SortType sortType, CharacterItemInfo.FilterType filterType)
    {
        list = CharacterItemInfo.Filter(list, filterType);
        list = CharacterItemInfo.Sort(list, sortType);
        return list;
    }

    private List<List<CharacterItemInfo>> SplitEquipItems(List<CharacterItemInfo> list)
    {
        // Removes both equipped groups from the list it is given, so the third entry holds items
        // in neither slot. An item that matches both predicates appears in both of the first two
        // groups.
        List<CharacterItemInfo> mainItems = list.FindAll(EnchantSelectItemRoot.IsMainEquipped);
        List<CharacterItemInfo> subItems = list.FindAll(EnchantSelectItemRoot.IsSubEquipped);
        list.RemoveAll(EnchantSelectItemRoot.IsMainEquipped);
        list.RemoveAll(EnchantSelectItemRoot.IsSubEquipped);
        return new List<List<CharacterItemInfo>>
        {
            mainItems,
            subItems,
            list
        };
    }

    private void UpdatePageLabel()
    {
        // Resets the current page to 0 and uses the count of active card roots as the page total;
        // LateUpdate replaces the 0 as soon as the page it computes differs from it.
        this.nowPage = 0;
        this.maxPage = this.itemCardTable.CountOfActiveItemCardRoot();
        this.itemListBgPanel.SetPageLabel(this.nowPage, this.maxPage);
    }

    private void RemoveAllItem()
    {
        this.itemCardTable.RemoveAllItemCardRoot();
    }

    private void NotEnoughRarityTextVisible(bool value)
    {
        this.nonEnchantLabel.SetActive(value);
    }
}
