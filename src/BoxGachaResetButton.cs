/*
 * Asks for confirmation, then sends a box gacha reset for the selected character to the server. On
 * success it resets the detail view, requests the gacha's box status again and shows a one-button
 * notice that the reset is done.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using Eagle.UI;

public class BoxGachaResetButton : UIBehaviour
{
    [SerializeField]
    private Gacha gacha;

    [SerializeField]
    private BoxGachaDetail detail;

    /// <summary>
    /// ボタンのOnClickに登録する用のメソッド
    /// </summary>
    public void OnClick()
    {
        YesNoDialogPanel.Open(TextManager.GetString("BOX_GACHA_RESET_TITLE"), TextManager.GetString("BOX_GACHA_RESET_BEFORE"), ResetBoxGacha);
    }

    private void ResetBoxGacha()
    {
        var manager = WebAPIManager.GetInstance();
        var webAPI = manager.WebAPI;
        var api = webAPI.Interface;

        var task = api.BoxGachaResetAsync(manager.UserInfo.SelectedCharacterId, gacha.GachaData.code)
        .OnComplete(t =>
        {
            // Only a completed task updates the view. Otherwise this callback does nothing.
            if (!t.IsCompleted) return;

            // リセット表示
            detail.OnResetGacha();

            gacha.GetBoxGachaStatusAsync();

            YesNoDialogPanel.Open(
                 TextManager.GetString("BOX_GACHA_RESET_TITLE"),
                 TextManager.GetString("BOX_GACHA_RESET_AFTER"),
                 null,
                 null,
                 YesNoDialogPanel.DIALOG_TYPE.YES_ONLY);
        });

        // The retry callback calls ResetBoxGacha again, which builds a new request task instead of
        // reusing this one. retryForever is passed as true.
        webAPI.StartTask(task, () =>
        {
            ResetBoxGacha();
        }, retryForever: true);
    }
}
