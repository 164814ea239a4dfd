/*
 * One row of the gacha history table; each property reads or writes its own label's text, so blank
 * rows keep the prefab's text.
 */
using UnityEngine;

public class GachaHistoryRecord : MonoBehaviour {

	[SerializeField]
	private UILabel createAtLabel;
	[SerializeField]
	private UILabel gachaTypeNameLabel;
	[SerializeField]
	private UILabel itemNameLabel;

	public string CreateAt
	{
		get
		{
			return createAtLabel.text;
		}
		set
		{
			createAtLabel.text = value;
		}
	}

	public string GachaTypeName
	{
		get
		{
			return gachaTypeNameLabel.text;
		}
		set
		{
			gachaTypeNameLabel.text = value;
		}
	}

	public string ItemName
	{
		get
		{
			return itemNameLabel.text;
		}
		set
		{
			itemNameLabel.text = value;
		}
	}
}
