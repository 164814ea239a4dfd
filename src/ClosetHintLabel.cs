/*
 * Changes the closet hint by looking up the given text key in TextManager.
 */
using UnityEngine;

public class ClosetHintLabel : MonoBehaviour
{
    [SerializeField]
    private UILabel hintLabel;

    /// <summary>
    /// 指定のテキストキーを元に、クロゼットのテロップを変更する。
    /// </summary>
    public void ChangeHint(string key)
    {
        hintLabel.text = TextManager.GetString(key);
    }
}
