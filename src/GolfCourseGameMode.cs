/*
 * Picks one play mode from the global game-mode flags and gives every mode the course controller,
 * the current hole info and the engine's scorer. Callers create a mode with CreateInstance, call
 * StartHole with a continuation, and call FinishHole when play ends. Each subclass decides which
 * server calls and result screens follow. PlayReplayBattleResultPerformance stages the win, lose
 * or draw scene after a head-to-head hole.
 */
using Solleren.Eagle.Network;
using Solleren.IteratorTasks;
using System;
using UnityEngine;

/// <summary>
/// Base for the play modes; each mode decides how a hole is started and what happens with the
/// result once it is finished.
/// </summary>
public abstract class GolfCourseGameMode
{
    /// <summary>
    /// Only CreateInstance sets this, and characterHoleInfo below reads through it.
    /// </summary>
    protected GolfCourseController controller { get; private set; }
    protected CharacterHoleInfo characterHoleInfo { get { return controller.CharacterHoleInfo; } }
    protected Scorerer scorerer { get { return GolfEngine.Scorerer; } }

    public abstract void StartHole(Action onFinished);

    public abstract void FinishHole();

    public static GolfCourseGameMode CreateInstance(GolfCourseController golfCourseController)
    {
        // The flag checks are not exclusive: if several are set, the last match wins, so the
        // Dricon event mode takes precedence. At least one flag must be set, because the
        // controller assignment below dereferences the result.
        GolfCourseGameMode gameMode = null;
        if (Eagle.GameMode.IsSinglePlay)
        {
            gameMode = new GolfCourseSinglePlayMode();
        }
        if (Eagle.GameMode.IsReplayBattle)
        {
            gameMode = new GolfCourseReplayBattleMode();
        }
        if (Eagle.GameMode.IsTrialStage)
        {
            gameMode = new GolfCourseTrialStageMode();
        }
        if (Eagle.GameMode.IsNightmare)
        {
            gameMode = new GolfCourseNightmareMode();
        }
        if (Eagle.GameMode.IsDriconEvent)
        {
            gameMode = new GolfCourseDriconEventMode();
        }

        gameMode.controller = golfCourseController;

        return gameMode;
    }

    public void PlayReplayBattleResultPerformance(Transform effectParent)
    {
        HoleResultInfo.TotalData totalData;
        // In trial stages the totals are built from the stored play record and this hole's scorer
        // record; in every other mode they come from HoleResultInfo.Total.
        if (Eagle.GameMode.IsTrialStage)
        {
            totalData = characterHoleInfo.PlayRecordInfo.ToTotalData(scorerer.GetHoleRecord());
        }
        else
        {
            totalData = HoleResultInfo.Total();
        }

        AnimationStateID battleResultStateID = AvatarAnimation.GetBattleResultAnimationStateID(totalData);

        // The opponent's pose mirrors the player's: Draw stays Draw, Win becomes Lose, and any
        // other result becomes Win.
        var enemyBattleResultStateID = battleResultStateID == AnimationStateID.Draw
            ? AnimationStateID.Draw
            : (battleResultStateID == AnimationStateID.Win ? AnimationStateID.Lose : AnimationStateID.Win);

        var isDraw = battleResultStateID == AnimationStateID.Draw;

        foreach (var player in controller.PlayerList)
        {
            // Replay avatars stand 0.75 units left of the result anchor and live players stand
            // 0.75 units right. They turn 25 or 20 degrees about the vertical axis, except on a
            // draw, where both face straight ahead.
            var producePoint = player.IsReplay
                ? new Vector3(-0.75f, 0f, 0f)
                : new Vector3(0.75f, 0f, 0f);

            Vector3 rotate;
            if (player.IsReplay)
            {
                rotate = isDraw ? Vector3.zero : new Vector3(0f, 25f, 0f);
            }
            else
            {
                rotate =  isDraw ? Vector3.zero : new Vector3(0f, 20f, 0f);
            }

            player.Model.BaseModel.transform.position = controller.GolfCourse.resultDirect.transform.position + producePoint;
            player.Model.BaseModel.transform.eulerAngles = rotate;
            player.SetAvatarVisible(true);
            player.SetGolfClubVisible(false);
            player.SetHeightGridVisible(false);

            var stateID = player.IsReplay
                ? enemyBattleResultStateID
                : battleResultStateID;

            player.Avatar.SendMessage("SetMotionBattleResult", stateID);
        }

        controller.CameraRoot.SetReplayBattleResultMode(isDraw, controller.GolfCourse.resultDirect.position);

        // The on-screen effect follows the local player's result, not the opponent's.
        var battleResultID = controller.ResultEffect.ConvertStateID(battleResultStateID);
        controller.ResultEffect.CreateEffect(battleResultID, effectParent);
    }
}
