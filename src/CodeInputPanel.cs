/*
 * Reads a code typed across several labels as one string and can clear the labels or prefill the
 * first with the character's name.
 */
using System.Linq;
using UnityEngine;
using Eagle;
using Eagle.UI;

/// <summary>
/// コードを入力するクラス
/// </summary>
public class CodeInputPanel : MonoBehaviour
{
    [SerializeField] UILabel[] labels;

	/// <summary>
	/// コード入力UIのLabelコンポーネントの文字列を返す
	/// </summary>
	public string Code
	{
		get { return JoinUILabelText(); }
	}

	string JoinUILabelText()
	{
		// Label texts are joined with dashes, e.g. "AB", "CD", "EF" become "AB-CD-EF".
		return string.Join("-", labels.Select(t =>  t.text).ToArray());
	}

	public void ClearUILabelText()
	{
		foreach (var l in labels)
		{
			l.text = string.Empty;
		}
	}

	/// <summary>
	/// キャラ名を変更するモード時に
	/// コード入力UIに現在のキャラ名を反映するメソッド
	/// </summary>
	public void SetCharacterName()
	{
        labels[0].text = WebAPIManager.GetInstance().CharacterInfo.Name;
	}
}
