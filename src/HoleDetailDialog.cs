/*
 * Fills and drives the hole detail popup. SetHoleInformation copies the chosen hole's number, par,
 * distance, stamina cost and best play points into labels, sets the normal or hard icon and the
 * preview image, and works out best-score medals from the stroke record. The stored hole info and
 * stamina cost are then used by the start handler, which checks expected stamina before confirming
 * the hole. The other handlers close the dialog, open the locker room or replay the panel's scale
 * tween.
 */
using UnityEngine;
using Solleren.Eagle.Network;

public class HoleDetailDialog : MonoBehaviour {
    [SerializeField] private UILabel holeNumber;
    [SerializeField] private UILabel holePar;
    [SerializeField] private UILabel holeDistance;
    [SerializeField] private UILabel holeStamina;
    [SerializeField] public GameObject PlayButton;
    [SerializeField] private TweenScale panelTween;
    
    [SerializeField] private UISlicedSprite categoryIcon;

    [SerializeField] private UISprite medal1;
    [SerializeField] private UISprite medal2;
    [SerializeField] private UISprite medal3;

    [SerializeField] private UISprite bestScoreSprite;
    [SerializeField] private UILabel bestScoreLabel;

    // ホールスタート時にタッチイべントによってoverされるのを防ぐためのダミーパネル
    [SerializeField] private BoxCollider dummyHitPanel;

    [SerializeField] private UILabel bestPlayPointLabel;

    [SerializeField] private UITexture detailImage;

    private int holeStaminaCost;

    private bool isDisabled = false;

    private CharacterHoleInfo holeInfo;
    
    private void Awake() {
        // Sizes the collider to the full screen in pixels, read once when the dialog wakes.
        dummyHitPanel.size = new Vector3(Screen.width, Screen.height, 0);
        bestPlayPointLabel.text = "0";
    }
    
    public void SetHoleInformation(CharacterHoleInfo holeInfo) {
        this.holeInfo = holeInfo;
        var holeData = holeInfo.GetHoleData();
        holeNumber.text = holeData.hole_num.ToString();
        holePar.text = holeData.par.ToString();
        // Right-aligns the distance to a width of two characters, so 7 shows as " 7" and 350 is
        // shown in full.
        holeDistance.text = string.Format("{0,2}", holeData.distance);
        holeStaminaCost = holeData.stamina_cost;
        holeStamina.text = holeStaminaCost.ToString();
        if (holeInfo.PlayPointsRecord.HasValue)
        {
            bestPlayPointLabel.text = holeInfo.PlayPointsRecord.Value.ToString();
        }
        else
        {
            bestPlayPointLabel.text = 0.ToString();
        }

        SetCategoryIcon(holeInfo.GetHoleData().IsNormal());
        UpdateHoleDetailImage();
        UpdateMedals();
    }
    
    private void OnCloseHoleDetailsDialog() {
        gameObject.SetActive(false);
    }
    
    private void OnClickChangeEquipment() {
        Eagle.SceneSelector.LoadLockerRoom();
    }
    
    private void OnStartHole() {
        if (isDisabled) {
            return;
        }
        
        // Stamina exactly equal to the cost is enough. With 4 expected stamina and a cost of 5,
        // the recovery dialog opens with the cost and the hole does not start.
        if (WebAPIManager.GetInstance().CharacterInfo.ExpectedStamina < holeStaminaCost) {
            RecoverStaminaDialog.Open(holeStaminaCost);
            return;
        }
        holeInfo.ConfirmHole();
    }
    
    public void ResetTweenScale() {
        // Resetting before enabling makes the tween replay from its start each time this is
        // called.
        panelTween.Reset ();
        panelTween.enabled = true;
    }

    private void SetCategoryIcon(bool isNormal)
    {
        categoryIcon.spriteName = isNormal ? "Detail Normal" : "Detail Hard";
    }

    // ホールの画像入れ替え
    private void UpdateHoleDetailImage()
    {
        // 取得
        var holeData = holeInfo.GetHoleData();

        // ホールごとに即読み
        detailImage.mainTexture = holeData.PickupHoleIcon();
    }
    
    // ホールのメダル更新
    private void UpdateMedals() {
        var holeData = holeInfo.GetHoleData();

        // 初期化
        if(holeData.par == 3)
        {
            medal1.spriteName = "Empty Birdie";
            medal2.spriteName = "Empty Holeinone";
            medal3.spriteName = "Empty Holeinone";
        }
        if(holeData.par == 4)
        {
            medal1.spriteName = "Empty Birdie";
            medal2.spriteName = "Empty Eagle";
            medal3.spriteName = "Empty Holeinone";
        }
        if(holeData.par == 5 || holeData.par == 6 || holeData.par == 7)
        {
            medal1.spriteName = "Empty Birdie";
            medal2.spriteName = "Empty Eagle";
            medal3.spriteName = "Empty Albatross";
        }

        // スコアが無い場合はここで終了
        if(!holeInfo.StrokeRecord.HasValue)
        {
            bestScoreSprite.gameObject.SetActive(false);
            bestScoreLabel.gameObject.SetActive(false);
            return;
        }

        bestScoreSprite.gameObject.SetActive(true);
        bestScoreLabel.gameObject.SetActive(true);

        // データからスコアの算出
        int score = holeInfo.StrokeRecord.Value - holeData.par;

        // スコアの表示
        UpdateBestScore(holeInfo.StrokeRecord.Value, score);

        // パーが3
        if(holeData.par == 3)
        {
            // On a par 3, a single stroke fills both the second and third medals, and a score of
            // -1 or better fills the first.
            medal1.spriteName = (score <= -1) ? "Medal" : "Empty Birdie";
            medal2.spriteName = holeInfo.StrokeRecord.Value == 1 ? "Medal" : "Empty Holeinone";
            medal3.spriteName = holeInfo.StrokeRecord.Value == 1 ? "Medal" : "Empty Holeinone";
        }

        // パーが4
        if(holeData.par == 4)
        {
            // The score is strokes minus par. For a par 4 with a best of 2 strokes, the score is
            // -2, which earns the birdie and eagle medals but not the hole-in-one.
            medal1.spriteName = (score <= -1) ? "Medal" : "Empty Birdie";
            medal2.spriteName = (score <= -2) ? "Medal" : "Empty Eagle";
            medal3.spriteName = holeInfo.StrokeRecord.Value == 1 ? "Medal" : "Empty Holeinone";
        }

        // パーが5以上
        if(holeData.par >= 5)
        {
            medal1.spriteName = (score <= -1) ? "Medal" : "Empty Birdie";
            medal2.spriteName = (score <= -2) ? "Medal" : "Empty Eagle";
            medal3.spriteName = (score <= -3) ? "Medal" : "Empty Albatross";
        }
    }

    // ベストスコアの表示
    private void UpdateBestScore(int stroke, int score)
    {
        var spriteName = CharacterHoleInfo.GetScoreSpriteName(stroke, holeInfo.GetHoleData().par);
        // When no sprite name comes back, the sprite that UpdateMedals just activated is hidden
        // again. The label still shows the score in brackets with no plus sign, such as "(2)" for
        // two over par.
        if (!string.IsNullOrEmpty(spriteName))
        {
            bestScoreSprite.spriteName = spriteName;
            bestScoreSprite.MakePixelPerfect();
        }
        else
        {
            bestScoreSprite.gameObject.SetActive(false);
        }
        bestScoreLabel.text = string.Format("({0})", score);
    }

    public void OnAndroidBackButton(AndroidBackListener listener) {
        // The first handler to see the back event marks it received, so this dialog closes only if
        // no earlier listener has already taken the event.
        if (listener.EventReceived) {
            return;
        }
        listener.EventReceived = true;

        OnCloseHoleDetailsDialog();
    }
}
