using System.Collections.Generic;

public class DriconEventStageResultData {
    public float resultYards = 0f;
    public float recordYards = 0f;
    public List<DRICON_EVENT_DISTANCE_REWARD_DATA> distanceRewards = new List<DRICON_EVENT_DISTANCE_REWARD_DATA>();

    /// <summary>
    /// プレイ失格かどうか
    /// </summary>
    /// <value><c>true</c> if is failed; otherwise, <c>false</c>.</value>
    public bool IsFailed {
        get;
        set;
    }

    /// <summary>
    /// 新記録かどうか
    /// </summary>
    /// <value><c>true</c> if is new record; otherwise, <c>false</c>.</value>
    public bool IsNewRecord {
        get {
            // A failed play never counts as a record. An equal distance is not a new record
            // either.
            return (!IsFailed) && (resultYards > recordYards);
        }
    }

}
