/*
 * A label button that cycles through the filter values the caller has not hidden. It shows each
 * value's localized name and reports the value picked on every tap through onSelectFilter.
 * SelectAndHideItems sets the hidden values and the starting filter. OnClick then steps through
 * the enum's values in order, wrapping round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The filter button over an item list: each tap chooses the next filter that is not hidden.
/// </summary>
public class ItemFilterButton : MonoBehaviour
{
	[SerializeField] UILabel label;

	public Action<CharacterItemInfo.FilterType> onSelectFilter;

	List<CharacterItemInfo.FilterType> hiddenTypes = new List<CharacterItemInfo.FilterType>();

	public CharacterItemInfo.FilterType SelectType { get; private set; }

	public void SelectAndHideItems(CharacterItemInfo.FilterType select, List<CharacterItemInfo.FilterType> hidden)
	{
		hiddenTypes = hidden;
		Select(select);
	}

	void Select(CharacterItemInfo.FilterType type)
	{
		SelectType = type;
		// The text key is the prefix plus the value's name in upper case, so a value named X is
		// looked up as ITEM_FILTER_X.
		label.text = TextManager.GetString("ITEM_FILTER_" + type.ToString().ToUpper());
	}

	void OnClick()
	{
		var types = ((CharacterItemInfo.FilterType[])Enum.GetValues(typeof(CharacterItemInfo.FilterType))).Where(t => !hiddenTypes.Contains(t)).ToList();
		// With values A, B and C and B hidden, A moves to C and C wraps to A. If the current value
		// is itself hidden, its index is -1, so it moves to the first visible value. At least one
		// value must stay visible, or the modulo divides by zero.
		Select(types[(types.IndexOf(SelectType) + 1) % types.Count]);
		if (onSelectFilter != null) onSelectFilter(SelectType);
	}
}
