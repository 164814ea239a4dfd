/*
 * Holds the event banner's point labels and completion stamp, which ReplayHoleSetSelectHUD fills.
 */
using UnityEngine;
using Eagle.UI;
using Solleren.Eagle.Network;

public class EventMiniPanel : UIBehaviour
{
    // 現在の得点のテキスト
    public UILabel EventCurrentPointLabel;

    // クリア判定点のテキスト
    public UILabel EventCompletePointLabel;

    // クリア済みかどうかのスタンプ
    public GameObject EventCompleteStamp;
}
