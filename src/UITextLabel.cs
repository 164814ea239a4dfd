/*
 * In Awake, sets a label's text to the localized string for key, using this object's UILabel when
 * no label is assigned.
 */
using UnityEngine;

public class UITextLabel : MonoBehaviour 
{
	// 文字を表示するラベル
	[SerializeField]
	private UILabel target;
	void Awake()
	{
		if(this.target == null){
			this.target = this.GetComponent<UILabel>();
		}
		this.target.text = TextManager.GetString(key);
	}
	// キー
	[SerializeField]
	private string key;
}
