using System;
using UnityEngine;

/// <summary>
/// The buttons of the golf course's tables (clubs, curves, skills): made anew each time a table
/// opens, each a child named by its label.
/// </summary>
public static class TableButtons
{
	/// <summary>Removes the table's last buttons; the new ones go under the returned object.</summary>
	public static Transform Clear(Transform table)
	{
		var old = table.Find("Buttons");
		if (old != null)
		{
			old.name = "Old Buttons";
			UnityEngine.Object.Destroy(old.gameObject);
		}
		var buttons = new GameObject("Buttons").transform;
		buttons.parent = table;
		return buttons;
	}

	public static void Add(Transform buttons, string label, bool enabled, Action onClick)
	{
		var button = new GameObject(label, typeof(UILabel));
		button.transform.parent = buttons;
		button.GetComponent<UILabel>().text = label;
		button.GetComponent<UILabel>().color = enabled ? Color.white : Color.gray;
		UIEventListener.Get(button).onClick = go => onClick();
	}
}
