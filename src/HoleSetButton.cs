/*
 * Drives one hole-set button. SetHoleInfo stores the set and fills the labels, and a click checks
 * stamina, blocks the screen, and asks the server to create a replay battle. If the reply carries
 * a parent battle, the hole info is shared and the matching scene loads. If not, a confirm dialog
 * offers cancel, retry or solo play. Solo play starts the first hole of the set, spends stamina,
 * and loads the course using the returned record's cup and wind. The same holeInfo instance is
 * filled and passed on in both paths.
 */
using UnityEngine;
using Eagle.UI;
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;

public class HoleSetButton : UIBehaviour
{
    [SerializeField]
    UILabel info;
    [SerializeField]
    UILabel staminaLabel;
    [SerializeField]
    UILabel holeSetLabel;
    [SerializeField]
    UILabel holeSetNumberLabel;

    HOLE_SET_DATA holeSetData;

    UICamera parentCamera;

    CharacterHoleInfo holeInfo;

    /// <summary>
    /// Nothing writes false here, so clicks pass this check.
    /// </summary>
    bool isEnabled = true;

    void Awake()
    {
        holeInfo = new CharacterHoleInfo();
        // The lookup uses the instantiated HUD's clone name, so that HUD must already be in the
        // scene when this button wakes. The camera becomes the parent of the confirm dialog.
        parentCamera = GameObject.Find("ReplayHoleSetSelectHUD(Clone)").transform.FindChild("2D UI Objects/2D UI Camera").GetComponentInChildren<UICamera>();
    }

    void OnClick()
    {
        // Nothing sets isEnabled to false, so clicks always pass this check.
        if (!isEnabled)
        {
            return;
        }

        // Compares against ExpectedStamina, not current stamina. When the cost is too high, the
        // recovery dialog opens and no request is sent.
        if (WebAPIManager.GetInstance().CharacterInfo.ExpectedStamina < holeSetData.stamina_cost)
        {
            RecoverStaminaDialog.Open(holeSetData.stamina_cost, null);
            return;
        }

        // The HUD's touch screen blocks further input until a result path turns it off again.
        SendMessageUpwards("SetActiveTouchScreen", true);

        CreateReplayBattle();
    }

    public void SetHoleInfo(int no, HOLE_SET_DATA data)
    {
        holeSetData = data;
        info.text = data.set_name;
        staminaLabel.text = string.Format("{0}", data.stamina_cost);
        // Each hole label of the set goes on its own line.
        holeSetLabel.text = string.Join("\n", data.GetHoleLabelList().ToArray());
        holeSetNumberLabel.text = no.ToString();
    }

    void CreateReplayBattle()
    {
        WebAPIManager manager = WebAPIManager.GetInstance();
        // The handler runs only for a completed task; in any other case nothing here turns the
        // touch screen off.
        Task task = manager.WebAPI.Interface.CreateReplayBattleAsync(manager.UserInfo.SelectedCharacterId, holeSetData.code)
            .OnComplete((t) => {
                if (t.IsCompleted)
                {
                    // HoleResultInfo.Clearで履歴情報を空にしてから
                    HoleResultInfo.Clear();

                    if (t.Result.ParentBattleId != null)
                    {
                        holeInfo.ReplayBattleId = t.Result.ReplayBattleId;
                        // The cast is valid because the null check above guarantees a value.
                        holeInfo.ParentBattleId = (int)t.Result.ParentBattleId;
                        holeInfo.HoleSetCode = holeSetData.code;
                        SharedObjectManager.Register(holeInfo);

                        // UI表示をもとに戻す
                        SendMessageUpwards("SetActiveTouchScreen", false);
                        SceneSelector.LoadReplayBattleMatching(1);
                    }
                    else
                    {
                        // Without a parent battle, the dialog uses the set's first hole code for
                        // solo play. The touch screen stays active until the player chooses an
                        // option.
                        ShowConfirmDialog(t.Result.ReplayBattleId, holeSetData.master_hole_code[0]);
                    }
                }
            });
        // This method is passed to StartTask as its second argument, the same pattern
        // StartSingleBattle uses with its own arguments captured.
        manager.WebAPI.StartTask(task, CreateReplayBattle, true);
    }

    void ShowConfirmDialog(int battleId, int masterHoleCode)
    {
        // A new dialog is loaded on every call, so the handlers below are attached to a fresh
        // instance each time.
        Transform dialog_anchor = LoadChildUI(parentCamera.transform, "UIs/ReplayHoleSetSelectHUD/2DParts/Confirm Dialog Anchor").transform;
        HoleSetSelectConfirmDialog dialog = dialog_anchor.FindChild("Play Data Entry Panel").GetComponent<HoleSetSelectConfirmDialog>();

        // キャンセルしたら状態もどす
        dialog.onCancel += () => { SendMessageUpwards("SetActiveTouchScreen", false); };

        // 再接続したら再度ここから
        dialog.onRematching += CreateReplayBattle;

        // 自分一人でマッチングしたら再度マッチング
        dialog.onOneself += () => StartSingleBattle(battleId, masterHoleCode);
    }

    // 自分一人でマッチング
    void StartSingleBattle(int battleId, int masterHoleCode)
    {
        WebAPIManager manager = WebAPIManager.GetInstance();
        Task task = manager.WebAPI.Interface.StartReplayBattleHoleAsync(manager.UserInfo.SelectedCharacterId, battleId, masterHoleCode)
            .OnComplete ((t) => {
                if (!t.IsCompleted)
                {
                    return;
                }
                // Stamina is deducted locally only after the server call completes.
                manager.CharacterInfo.UseStamina(holeSetData.stamina_cost);

                HolePlayRecordInfo playRecordInfo = t.Result.HolePlayRecordInfo;

                holeInfo.ReplayBattleId = battleId;
                // Zero marks a battle started without a parent battle, unlike the matching path,
                // which stores the server's value.
                holeInfo.ParentBattleId = 0;
                holeInfo.HoleSetCode = holeSetData.code;
                holeInfo.MasterHoleCode = masterHoleCode;
                holeInfo.PlayRecordInfo = playRecordInfo;
                holeInfo.GreenType = playRecordInfo.CupPosition;
                holeInfo.WindAngle = playRecordInfo.WindDirection;
                holeInfo.WindVelocity = playRecordInfo.WindForce;

                // UI表示をもとに戻す
                SendMessageUpwards("SetActiveTouchScreen", false);
                SceneSelector.LoadReplayBattleGolfCourse(holeInfo);
            });
        manager.WebAPI.StartTask(task, () => StartSingleBattle(battleId, masterHoleCode), true);
    }
}
