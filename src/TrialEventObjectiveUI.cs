/*
 * One objective widget showing either a remaining play-point count, a countdown timer or a ring
 * hit count. Each Setup method hides all three parts and enables one. The Update methods return
 * early when their part is inactive, which lets the list push play-point changes to every widget.
 */
using UnityEngine;

/// <summary>
/// TrialEvent ステージ中のObjective 目標表示
/// </summary>
public class TrialEventObjectiveUI : MonoBehaviour {
    public TrialEventObjectiveListUI Root;

    [SerializeField]
    private GameObject playPoint;

    [SerializeField]
    private CountDownTimer time;

    [SerializeField]
    private GameObject ring;

    [SerializeField]
    private string playPointFormat;

    [SerializeField]
    private string ringFormat;

    [SerializeField]
    private UILabel playPointLabel;

    [SerializeField]
    private UILabel ringLabel;

    public static readonly Color GiveupColor = new Color32(0xFF, 0xB6, 0xEB, 0xFF);

    private int targetPlayPoint;
    private HoleRingRoot holeRingRoot;

    private void OnDestroy() {
        if (this.holeRingRoot) {
            // Unsubscribes so the ring root does not keep calling a destroyed widget.
            this.holeRingRoot.onHitHoleRing -= OnHitRing;
        }
    }

    private void DisableAll() {
        this.playPoint.SetActive(false);
        this.time.gameObject.SetActive(false);
        this.ring.SetActive(false);
    }

    public void SetupPlayPoint(int targetPlayPoint) {
        this.targetPlayPoint = targetPlayPoint;
        DisableAll();
        this.playPoint.SetActive(true);
        UpdatePlayPoint();
    }

    public void UpdatePlayPoint() {
        if (!this.playPoint.activeSelf) {
            return;
        }
        // Points still needed, unclamped: target 1000 and current 350 give 650, and passing the
        // target gives a negative count.
        this.playPointLabel.text = string.Format(playPointFormat, this.targetPlayPoint - Root.CurrentPlayPoint);
    }

    public CountDownTimer SetupTimer(float limit) {
        DisableAll();
        this.time.gameObject.SetActive(true);
        this.time.SetupTimer(limit);
        return this.time;
    }

    public void SetupHoleRing(HoleRingRoot holeRingRoot) {
        this.holeRingRoot = holeRingRoot;
        // Every ring hit then redraws the hit count against the total ring count.
        this.holeRingRoot.onHitHoleRing += OnHitRing;
        DisableAll();
        this.ring.SetActive(true);
        UpdateHoleRing();
    }

    void OnHitRing(HoleRing holeRing) {
        UpdateHoleRing();
    }

    void UpdateHoleRing() {
        if (!this.ring.activeSelf) {
            return;
        }
        this.ringLabel.text = string.Format(ringFormat, this.holeRingRoot.HitNum(), this.holeRingRoot.GetRingNum());
    }
}
