/*
 * Fills one row of the trial event ranking with a member's rank, name, round and stage, and picks
 * between a numbered top-rank sprite and a plain icon. SetInfo must run before ShowProfile,
 * because it records the character ID that ShowProfile opens.
 */
using UnityEngine;

public class TrialEventRankingCard : MonoBehaviour
{
    [SerializeField]
    private UISprite topIcon;
    [SerializeField]
    private UISprite otherIcon;
    [SerializeField]
    private UILabel rankLabel;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel roundLabel;
    [SerializeField]
    private UILabel stageLabel;

    private int characterId;

    private static readonly int showTopRankIcon = 3;

    public void SetInfo(TrialEventMemberStageInfo memberStage)
    {
        characterId = memberStage.characterInfo.Id;

        // Ranks up to 3 show the top icon, with a sprite name built from the rank, so rank 2 uses
        // "Rank2". Rank 4 hides that icon and shows the other one.
        if (memberStage.rank <= showTopRankIcon)
        {
            topIcon.spriteName = "Rank" + memberStage.rank;
            topIcon.enabled = true;
            otherIcon.enabled = false;
        }
        else
        {
            topIcon.enabled = false;
            otherIcon.enabled = true;
        }
        rankLabel.text = memberStage.rank.ToString();
        nameLabel.text = memberStage.characterInfo.Name;
        roundLabel.text = string.Format(TextManager.GetString("TRIAL_EVENT_TEAM_RANKING_ROUND_COUNT"), memberStage.stageLogInfo.TrialEventRound);
        if (memberStage.boss)
        {
            // Boss stages show a fixed boss label instead of the stage number.
            stageLabel.text = TextManager.GetString("TRIAL_EVENT_TEAM_RANKING_STAGE_BOSS");
        }
        else
        {
            stageLabel.text = string.Format(TextManager.GetString("TRIAL_EVENT_TEAM_RANKING_STAGE_NUMBER"), memberStage.stageLogInfo.TrialEventStageNumber);
        }
    }

    private void ShowProfile()
    {
        ProfileHUDManager.ShowPanel(characterId);
    }
}
