/*
 * Shows the team ranking as a dialog. Open activates it, restarts the scale tween and rebuilds one
 * card per member in list order, and the player's own entry uses a separate prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrialEventTeamRankingDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject playerCardPrefab;
    [SerializeField]
    private GameObject memberCardPrefab;
    [SerializeField]
    private UITable rankTable;
    [SerializeField]
    private TweenScale panelTween;

    public void Open(List<TrialEventMemberStageInfo> memberStages)
    {
        gameObject.SetActive(true);
        this.ResetTweenScale();
        AddCards(memberStages);
    }

    private void ResetTweenScale()
    {
        panelTween.Reset();
        panelTween.enabled = true;
    }

    private void AddCards(List<TrialEventMemberStageInfo> memberStages)
    {
        // Old cards are destroyed first, so reopening the dialog doesn't stack previous rows under
        // the new ones.
        foreach (Transform child in rankTable.children)
        {
            NGUITools.Destroy(child.gameObject);
        }

        var characterId = WebAPIManager.GetInstance().CharacterInfo.Id;

        foreach (var memberStage in memberStages)
        {
            var prefab = memberStage.characterInfo.Id == characterId ? playerCardPrefab : memberCardPrefab;
            var card = NGUITools.AddChild(rankTable.gameObject, prefab).GetComponent<TrialEventRankingCard>();
            card.SetInfo(memberStage);
        }

        // Flags the table so it repositions the newly added cards.
        rankTable.repositionNow = true;
    }

    void OnCloseButton()
    {
        this.gameObject.SetActive(false);
    }
}
