/*
 * Collects a trial stage's clear conditions as a list of results and derives the clear state from
 * it. Each Check method adds one entry per condition the stage defines, skipping conditions the
 * stage lacks or whose input is null. The list order is therefore the order in which the caller
 * invokes them; CheckHoleRecord adds score before play points. SetFinishStageResult copies only
 * the server's reward amounts. IsStageClear and GetStateString read the finished list, so they
 * belong after all checks.
 */
using Solleren.Eagle.Network;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 試練イベントリザルトデータ。
/// </summary>
public class TrialEventStageResultData {
    public TRIAL_EVENT_STAGE_DATA stageData = null;

    public int strokeCount = 0;
    public int playPoint = 0;

    public int rewardGold = 0;
    public int rewardGachaPoint = 0;

    /// <summary>達成条件の結果リスト</summary>
    public List<ClearConditionData> conditionResults;

    public TrialEventStageResultData(TRIAL_EVENT_STAGE_DATA stage) {
        stageData = stage;
        conditionResults = new List<ClearConditionData>();
    }

    /// <summary>
    /// ステージをクリアしたかどうか
    /// </summary>
    public bool IsStageClear {
        get {
            // All is true on an empty list, so a stage that added no conditions counts as cleared.
            return (conditionResults != null) && conditionResults.All((r) => r.isAchieved);
        }
    }

    /// <summary>
    /// リザルト状態を取得する
    /// </summary>
    /// <returns>リザルト状態</returns>
    public string GetStateString() {
        var results = (from result in conditionResults where !result.isAchieved select result.condition).ToList();
        if (results.Count == 0) {
            return TrialEventScenario.Clear;
        }

        // Keys are joined in list order: failing Score then Time gives the failed-score key
        // followed by the failed-time key.
        var state = string.Empty;
        foreach (var result in results) {
            switch (result) {
                case ClearCondition.Score:
                    state += TrialEventScenarioTable.DefaultKeyFailedScore;
                    break;
                case ClearCondition.PP:
                    state += TrialEventScenarioTable.DefaultKeyFailedPP;
                    break;
                case ClearCondition.Ring:
                    state += TrialEventScenarioTable.DefaultKeyFailedRing;
                    break;
                case ClearCondition.Time:
                    state += TrialEventScenarioTable.DefaultKeyFailedTime;
                    break;
                case ClearCondition.Battle:
                    state += TrialEventScenarioTable.DefaultKeyFailedBattle;
                    break;
                default:
                    // An unknown condition adds nothing, so if every failure is unknown the result
                    // is an empty string.
                    Debug.LogWarning(string.Format("Unknown Clear Condition: {0}", result));
                    break;
            }
        }

        return state;
    }

    /// <summary>
    /// 条件結果を追加する
    /// </summary>
    /// <param name="condition">条件の種類</param>
    /// <param name="isAchieved">条件を達成した場合はtrue</param>
    /// <param name="conditionText">条件のテキスト</param>
    /// <param name="outcomeText">条件の結果テキスト</param>
    private void AddClearConditionData(ClearCondition condition, bool isAchieved, string conditionText, string outcomeText) {
        var conditionResult = new ClearConditionData();
        // Each call appends, so running a Check method twice lists that condition twice.
        conditionResults.Add(conditionResult);
        conditionResult.condition = condition;
        conditionResult.isAchieved = isAchieved;
        conditionResult.conditionText = conditionText;
        conditionResult.outcomeText = outcomeText;
    }

    /// <summary>
    /// ホールレコードから条件の結果を取得する。
    /// </summary>
    /// <param name="holeRecord">ホールレコード。</param>
    public void CheckHoleRecord(HoleRecord holeRecord) {
        strokeCount = holeRecord.StrokeCount;
        playPoint = holeRecord.GetPlayPoints();

        // スコア条件
        if (stageData.HasClearStrokeCount) {
            // Equal or fewer strokes pass: with clear_stroke 4, a score of 4 is achieved and 5 is
            // not.
            var isAchieved = strokeCount <= stageData.clear_stroke;
            var outcomeString = string.Format(TextManager.GetString("TRIAL_EVENT_OUTCOME_STROKE_COUNT_LABEL"), strokeCount);
            AddClearConditionData(ClearCondition.Score, isAchieved, stageData.ClearStrokeCountText, outcomeString);
        }

        // PP獲得条件
        if (stageData.HasClearPlayPoint) {
            // Play points at or above clear_pp pass.
            var isAchieved = playPoint >= stageData.clear_pp;
            var outcomeString = string.Format(TextManager.GetString("TRIAL_EVENT_OUTCOME_PLAY_POINT_LABEL"), playPoint);
            AddClearConditionData(ClearCondition.PP, isAchieved, stageData.ClearPlayPointText, outcomeString);
        }
    }

    /// <summary>
    /// サーバーのリザルト情報からリザルト情報を更新する。
    /// </summary>
    /// <param name="result">サーバーのレスポンス情報。</param>
    public void SetFinishStageResult(FinishTrialEventStageResponse result) {
            // Condition results are untouched here.
            rewardGold = result.RewardGold;
            rewardGachaPoint = result.RewardGachaPoints;
    }

    /// <summary>
    /// ホールリングのヒット確認状態から条件の結果を取得する。
    /// </summary>
    /// <param name="holeRingRoot">リング状態。</param>
    public void CheckClearConditionHoleRing(HoleRingRoot holeRingRoot) {
        // With no ring condition or no ring root, no entry is added.
        if (!stageData.HasClearHoleRing || holeRingRoot == null) {
            return;
        }

        var isAchieved = holeRingRoot.IsHitAllRings();
        AddClearConditionData(ClearCondition.Ring, isAchieved, stageData.ClearHoleRingText, string.Empty);
    }

    /// <summary>
    /// タイムアタックのクリア状態から条件の結果を取得する。
    /// </summary>
    /// <param name="timer">タイマー。</param>
    public void CheckClearConditionTimeLimit(CountDownTimer timer) {
        if (!stageData.HasClearTimeLimit || timer == null) {
            return;
        }

        // A timer that reached exactly zero counts as failed.
        var isAchieved = timer.RemainTime > 0;
        AddClearConditionData(ClearCondition.Time, isAchieved, stageData.ClearTimeLimitText, string.Empty);
    }

    /// <summary>
    /// リプレイバトル観戦者のバトル結果から条件の結果を取得する。
    /// </summary>
    /// <param name="holeRecord">プレイヤーのバトル記録。</param>
    /// <param name="info">観戦者のバトル記録情報。</param>
    public void CheckReplayBattleResult(HoleRecord holeRecord, HolePlayRecordInfo info) {
        if (!stageData.HasClearReplayBattle || info == null) {
            return;
        }

        // Achieved when the totals built from both records report a player win.
        var totalData = info.ToTotalData(holeRecord);
        var isAchieved = totalData.IsPlayerWin;
        AddClearConditionData(ClearCondition.Battle, isAchieved, stageData.ClearReplayBattleText, string.Empty);
    }

    /// <summary>
    /// クリア条件の種類。
    /// </summary>
    public enum ClearCondition {
        Score,
        PP,
        Ring,
        Time,
        Battle,
    }

    /// <summary>
    /// クリア条件の結果データクラス。
    /// </summary>
    public class ClearConditionData {
        public ClearCondition condition;
        public bool isAchieved;
        public string conditionText;
        public string outcomeText;
    }
}
