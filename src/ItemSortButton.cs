/*
 * Works like the filter button, but for sort orders: it relabels itself from the ITEM_SORT_ text
 * keys and passes each newly chosen order to onSelectSort. The caller sets the hidden orders and
 * the starting one through SelectAndHideItems before the first tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The sort button over an item list: each tap chooses the next order that is not hidden.
/// </summary>
public class ItemSortButton : MonoBehaviour
{
	[SerializeField] UILabel label;

	public Action<CharacterItemInfo.SortType> onSelectSort;

	List<CharacterItemInfo.SortType> hiddenTypes = new List<CharacterItemInfo.SortType>();

	public CharacterItemInfo.SortType SelectType { get; private set; }

	public void SelectAndHideItems(CharacterItemInfo.SortType select, List<CharacterItemInfo.SortType> hidden)
	{
		// The caller's list is kept by reference, not copied, so later changes the caller makes to
		// it change which orders a tap can reach.
		hiddenTypes = hidden;
		Select(select);
	}

	void Select(CharacterItemInfo.SortType type)
	{
		SelectType = type;
		label.text = TextManager.GetString("ITEM_SORT_" + type.ToString().ToUpper());
	}

	void OnClick()
	{
		var types = ((CharacterItemInfo.SortType[])Enum.GetValues(typeof(CharacterItemInfo.SortType))).Where(t => !hiddenTypes.Contains(t)).ToList();
		// The tap picks the visible order right after the current one, wrapping from the last back
		// to the first. An order that is hidden while selected has index -1 and moves to the first
		// visible order.
		Select(types[(types.IndexOf(SelectType) + 1) % types.Count]);
		if (onSelectSort != null) onSelectSort(SelectType);
	}
}
