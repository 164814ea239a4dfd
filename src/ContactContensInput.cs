/*
 * When the contact text input loses focus, sends OnSubmitContentText to contactHUDObject so the
 * typed text gets stored.
 */
using UnityEngine;

/// <summary>
/// テキスト入力欄からフォーカスが外れた場合に処理を実行するクラス.
/// </summary>
public class ContactContensInput : MonoBehaviour
{
    [SerializeField]
    GameObject	contactHUDObject;

    //===========================================================================
    // イベントをUIEventListener.VoidDelegateで受け取るのは複数用意しないと挙動が
    // 意図どおりにならないため、メソッドそのものを用いる
    //===========================================================================
    void OnSelect(bool selected)
    {
        // Runs only on deselect; gaining focus does nothing.
        if (selected == false)
        {
            contactHUDObject.SendMessage("OnSubmitContentText", null);
        }
    }
}
