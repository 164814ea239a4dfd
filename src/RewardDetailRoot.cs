/*
 * Fills the reward detail panel for a rank. UpdateInfo resets the scroll, destroys the old cards,
 * shows the panel, sets the title from the rank's name, and adds one card per reward. Equipment
 * that is not an avatar customization item gets an equipment card; every other reward with item
 * data gets a plain item card.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class RewardDetailRoot : MonoBehaviour
{
    [SerializeField]
    UILabel title = default;
    [SerializeField]
    UITable rewardTable = default;
    [SerializeField]
    GameObject equipmentCardPrefab = default;
    [SerializeField]
    GameObject itemCardPrefab = default;

    public void UpdateInfo(int rank)
    {
        UIDraggablePanel parent = NGUITools.FindInParents<UIDraggablePanel>(rewardTable.gameObject);
        if (parent != null)
        {
            // The scroll resets before rebuilding, so a new rank's list opens at the top position.
            parent.ResetPosition();
        }

        rewardTable.children.ForEach(c => {
            // Entries that Unity reports as destroyed are skipped.
            if (c != null)
            {
                NGUITools.Destroy(c.gameObject);
            }
        });

        PLAYER_RANK_DATA rank_data = PlayerRankTable.GetRankData(rank);
        var reward_list = rank_data.GetRewardData();

        this.gameObject.SetActive(true);
        title.text = string.Format(TextManager.GetString("CLASS_REWARD_WINDOW_TITLE"), rank_data.name);
        reward_list.ForEach(item => {
            AddReward(item);
        });

        // The flag asks the table to lay out the new cards on a later update rather than
        // immediately.
        rewardTable.repositionNow = true;
    }

    void AddReward(REWARD_DATA reward)
    {
        var item_data = reward.GetItemData();
        if (item_data == null)
        {
            // Rewards without item data produce no card.
            return;
        }

        if (reward.reward_type == PRESENT_TYPE.EQUIPMENT && !item_data.IsAvatarCustomize)
        {
            GameObject new_obj = NGUITools.AddChild(rewardTable.gameObject, equipmentCardPrefab);
            RewardEquipmentCard card = new_obj.GetComponent<RewardEquipmentCard>();
            const int MIN_LEVEL = 1;    // リワードのレベルは最低になっている見える報酬のため
            card.SetInfo(item_data, MIN_LEVEL, reward.initial_skill_level, reward.amount);
        }
        else
        {
            GameObject new_obj = NGUITools.AddChild(rewardTable.gameObject, itemCardPrefab);
            RewardItemCard card = new_obj.GetComponent<RewardItemCard>();
            card.SetInfo(item_data, reward.amount);
        }
    }
}
