/*
 * Wraps an NPCWindow in a new GameObject that is also the window's event receiver, so button
 * messages sent by name to it, such as OnNoButtonClick, reach the handlers here and become the
 * OnYes, OnNo and OnClose callbacks.
 */
using UnityEngine;
using System;

// 一般NPCウィンドウ
public class CommonNPCWindow : MonoBehaviour
{
    public NPCWindow RawWindow { get; private set; }

    // 「はい」ボタン押下時に発行される
    public Action OnYes = () => { };

    // 「いいえ」ボタン押下時に発行される
    public Action OnNo = () => { };

    // ウィンドウが閉じる時に発行される
    public Action OnClose = () => { };

    // 「はい」ボタン押下時
    private void OnYesButtonClick()
    {
        OnYes();
        Close();
    }

    // 「いいえ」ボタン押下時
    private void OnNoButtonClick()
    {
        OnNo();
        Close();
    }

    // ウィンドウを閉じる
    public void Close()
    {
        // OnClose runs before the destroy, and Open appended rawWindow.Close to it, so subscribers
        // added after Open run after the raw window is already closed.
        OnClose();
        NGUITools.Destroy(gameObject);
    }

    // ウィンドウを開く
    public static CommonNPCWindow Open(int id)
    {
        var data = MasterDataManager.Instance.Get<NPCWindowTable>().Get(id);
        return Open(data);
    }

    // ウィンドウを開く
    public static CommonNPCWindow Open(NPC_WINDOW_DATA data)
    {
        var go = new GameObject("CommonNPCWindow");
        var window = go.AddComponent<CommonNPCWindow>();

        var rawWindow = NPCWindow.Open(data, Eagle.UI.UIBehaviour.Find2DUiCamera(), go);
        window.RawWindow = rawWindow;
        window.OnClose += rawWindow.Close;

        return window;
    }
}
