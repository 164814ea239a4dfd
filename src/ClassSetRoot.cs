/*
 * Builds the scrollable list of class (rank) cards: one card per row of the player rank table, a
 * marker on the card at the character's current rank, and an initial scroll offset that puts that
 * card near the centre. Start runs these steps in order because the marker looks up the cards by
 * index and the offset is applied through the panel's reset. The reset runs again at the end of
 * the frame and on every later enable. Clicking a card sends ShowRewardDetail upwards with that
 * card's rank.
 */
using System.Collections;
using UnityEngine;
using Solleren.Eagle.Network;

public class ClassSetRoot : MonoBehaviour
{
    /// <summary>
    /// Number of cards at each end of the list that cannot be scrolled to the centre; they count
    /// twice when sizing the scroll range.
    /// </summary>
    const int cornerClassCardCount = 3;

    [SerializeField]
    GameObject classCardPrefab = default;
    [SerializeField]
    GameObject classMarkerPrefab = default;
    [SerializeField]
    UITable classCardTable = default;

    /// <summary>
    /// Found in Start, so it is still null during the first OnEnable, which Unity calls before
    /// Start.
    /// </summary>
    UIDraggablePanel draggablePanel;

    void Start()
    {
        draggablePanel = GetComponentInChildren<UIDraggablePanel>();
        UpdateTable();
        SetClassMarker();
        SetCenterPosition();
        // The reset is repeated once the frame has finished, so it also takes effect after the
        // cards added above exist.
        StartCoroutine(RepositionNextFrame());
    }

    IEnumerator RepositionNextFrame()
    {
        yield return new WaitForEndOfFrame();
        RepositionCenter();
    }

    /// <summary>
    /// Maps the current rank to a 0..1 scroll offset. With 10 ranks: unit = 1/(10-6) = 0.25, and
    /// Rank 4 gives current_rank 5, so (5-3)*0.25 = 0.5. Ranks 0 to 2 clamp to 0 and Rank 9 gives
    /// 1.75, which clamps to 1.
    /// </summary>
    void SetCenterPosition()
    {
        int total_rank_count = MasterDataManager.Instance.Get<PlayerRankTable>().All().Count;
        // With six ranks or fewer, nothing is set (the divisor would be zero or negative), and the
        // panel keeps its default reset position.
        if (total_rank_count <= cornerClassCardCount * 2)
        {
            return;
        }

        float unit = 1f / (total_rank_count - cornerClassCardCount * 2);
        int current_rank = WebAPIManager.GetInstance().CharacterInfo.Rank + 1;
        float relative_position = (current_rank - cornerClassCardCount) * unit;
        draggablePanel.relativePositionOnReset = new Vector2(Mathf.Clamp01(relative_position), 0);
    }

    void RepositionCenter()
    {
        // Needed because OnEnable can call this before Start has found the panel.
        if (draggablePanel == null)
        {
            return;
        }

        draggablePanel.ResetPosition();
    }

    void OnEnable()
    {
        RepositionCenter();
    }

    void UpdateTable()
    {
        PlayerRankTable table = MasterDataManager.Instance.Get<PlayerRankTable>();
        table.All().ForEach(d => {
            AddClassCard(d);
        });
    }

    void AddClassCard(PLAYER_RANK_DATA data)
    {
        GameObject new_obj = NGUITools.AddChild(classCardTable.gameObject, classCardPrefab);
        ClassRewardCard card = new_obj.GetComponent<ClassRewardCard>();
        card.SetCardInfo(data, rank => {
            SendMessageUpwards("ShowRewardDetail", rank);
        });
    }

    /// <summary>
    /// The zero-based Rank is used directly as the index into the table's children, so it has to
    /// match the order in which UpdateTable added the cards.
    /// </summary>
    void SetClassMarker()
    {
        int rank = WebAPIManager.GetInstance().CharacterInfo.Rank;
        // No marker is added when the rank has no matching card.
        if (rank >= classCardTable.children.Count)
        {
            return;
        }

        // The marker goes under the table's parent, not under the table, so the table does not lay
        // it out as another card.
        GameObject uitable_parent = classCardTable.transform.parent.gameObject;
        GameObject new_obj = NGUITools.AddChild(uitable_parent, classMarkerPrefab);
        ClassMarker marker = new_obj.GetComponent<ClassMarker>();
        Transform target = classCardTable.children[rank];
        marker.SetInfo(target);
    }
}
