/*
 * Drives the hole-set selection screen for replay battles. Awake hides the area banner, loads the
 * header, chat and touch-blocking screen under the 2D camera, and ties the class reward window's
 * open and close to the arrow sprites. Start fills the hole-set list, texts and class icon, loads
 * the event score banner, and can open the reward window. Child buttons reach SetActiveTouchScreen
 * through SendMessageUpwards, and the return button closes an open reward window before it leaves
 * for the main menu.
 */
using UnityEngine;
using System;
using Eagle.UI;
using System.Collections.Generic;
using System.Linq;
using Solleren.Eagle.Network;

public class ReplayHoleSetSelectHUD : UIBehaviour
{
    [SerializeField]
    GameObject areaNameBanner;
    [SerializeField]
    UILabel areaNumberLabel;
    [SerializeField]
    UILabel areaNameLabel;
    [SerializeField]
    HoleSetButtonTable holeSetButtonTable;
    [SerializeField]
    UILabel helpTextLabel;

    [SerializeField]
    UILabel dayLabel;
    [SerializeField]
    UILabel seasonLabel;
    [SerializeField]
    UILabel descriptionLabel;

    [SerializeField]
    GameObject eventContestBanner;

    [SerializeField]
    UISprite classIconSprite;
    [SerializeField]
    UILabel classIconPoint;
    [SerializeField]
    UISlider classIconSlider;
    [SerializeField]
    List<GameObject> classPointMin = new List<GameObject>();
    [SerializeField]
    List<GameObject> classPointMax = new List<GameObject>();
    [SerializeField]
    ClassRewardWindow classRewardWindow;
    [SerializeField]
    UISprite arrowLeftSprite;
    [SerializeField]
    UISprite arrowRightSprite;

    [SerializeField]
    string eventMiniPanelPath;

    GameObject touchScreen;

    void Awake()
    {
        areaNameBanner.SetActive(false);
        Load2DUIObjects();

        // クラス一覧表示イベント
        classRewardWindow.onOpen += OnOpenClassRewardWindow;
        classRewardWindow.onClose += OnCloseClassRewardWindow;
    }

    void Start()
    {
        ShowHoleSetList();
        UpdateTexts();
        UpdateClassIcon();

        LoadEventScore();

        ShowClassRewardWindowOnce();
    }

    void LoadEventScore()
    {
        // 初期状態は非表示
        eventContestBanner.SetActive(false);

        if (!EventTable.IsEventExists || !EventTable.CurrentEvent.IsInSession)
        {
            return;
        }

        int eventCode = EventTable.CurrentEvent.code;
        List<TOURNAMENT_POINT_TYPE> pointTypes = EventRewardTable.GetPointTypeList(eventCode);
        if (pointTypes.Count == 0)
        {
            // ポイントが定義されていない場合は更新しない
            return;
        }

        // Only the event's first point type is shown.
        TOURNAMENT_POINT_TYPE pointType = pointTypes[0];
        EVENT_REWARD_DATA reward = EventRewardTable.GetLastReward(eventCode, pointType);
        if (reward == null)
        {
            // 報酬が一つも定義されていない場合は更新しない
            return;
        }

        WebAPIManager manager = WebAPIManager.GetInstance();
        // The first completion handler writes this value and the asset-load callback reads it. It
        // stays 0 when no record matches or the competition type is neither of the two handled.
        int pointValue = 0;
        var task = manager.WebAPI.Interface.ListTournamentRankingsAsync(manager.CharacterInfo.Id, eventCode, (int)pointType)
            .OnComplete(t => {
                if (t.IsCompleted)
                {
                    if (reward.competition_type == COMPETITION_TYPE.INDIVIDUAL)
                    {
                        // 個人戦情報
                        EventScoreInfo myRecord = t.Result.MyRecords.FirstOrDefault(record => record.PointType == (int)pointType);
                        if (myRecord != null)
                        {
                            pointValue = myRecord.Value;
                        }
                    }
                    else if (reward.competition_type == COMPETITION_TYPE.CHARACTER)
                    {
                        // キャラクターごとの得点情報
                        pointValue = t.Result.Points;
                    }
                }
            });
        manager.WebAPI.StartTask(task.OnComplete(t => {
            if (task.IsCompleted)
            {
                // The panel prefab is loaded only after the ranking request has completed.
                AssetLoader.LoadAsync(eventMiniPanelPath, AssetKind.UIs, (load) => {
                    if (!string.IsNullOrEmpty(load.ErrorMsg))
                    {
                        throw new Exception("[ASSET BUNDLE] Load AssetBundle failed. " + load.AssetPath);
                    }

                    // Stops if the banner has been destroyed (for example, the scene changed)
                    // before the asset finished loading.
                    if (!eventContestBanner)
                    {
                        return;
                    }

                    GameObject eventPanelObject = load.GetMainAsset() as GameObject;
                    EventMiniPanel panel = NGUITools.AddChild(eventContestBanner, eventPanelObject).GetComponent<EventMiniPanel>();
                    panel.EventCurrentPointLabel.text = pointValue.ToString();
                    panel.EventCompletePointLabel.text = reward.point_value.ToString();
                    // The stamp shows once the points reach the last reward's threshold: 12
                    // against 10 shows it, 9 does not.
                    panel.EventCompleteStamp.SetActive(pointValue >= reward.point_value);
                    // The point value is stored under a shared key for other code to read.
                    SharedObjectManager.Register("TournamentWinCount", pointValue);

                    eventContestBanner.SetActive(true);
                });

            }
        }), () => {
            // The retry callback reruns the whole method, including the early checks.
            LoadEventScore();
        }, true);
    }

    void ShowClassRewardWindowOnce()
    {
        // The window opens here only when the stored once-flag reads true.
        bool shouldShow = PlayerPrefsManager.ReadOnceFlag(PlayerPrefsManager.UserKey.ClassRewardWindow);
        if (!shouldShow)
        {
            return;
        }

        OnClassButton();
    }

    void Load2DUIObjects()
    {
        // ヘッダ部
        UICamera parentCamera = transform.Find ("2D UI Objects").GetComponentInChildren<UICamera> ();
        Transform cameraTransform = parentCamera.transform;
        GameObject headerUI = LoadChildUI(cameraTransform, "UIs/HeaderUI/Header UI");
        HeaderUI headerUICompo = headerUI.GetComponent<HeaderUI>();

        LoadChildUI(cameraTransform, GuildChatUI.chatUIPath);

        // ボタン操作無効用 UI
        touchScreen = LoadChildUI(cameraTransform, "UIs/ReplayHoleSetSelectHUD/2DParts/Screen Touch UI");
        // The touch screen starts inactive; HoleSetButton switches it on and off through
        // SetActiveTouchScreen.
        touchScreen.SetActive(false);
    }

    void ShowHoleSetList()
    {
        helpTextLabel.text = TextManager.GetString("BATTLE_SELECT_HOLE_SET");

        holeSetButtonTable.CreateHoleSetButton();
    }

    void UpdateTexts()
    {
        descriptionLabel.text = TextManager.GetString("BATTLE_SELECT_DESCRIPTION");
        FeatureFlagInfo info = EnabledFeatures.Instance.GetFlagInfo("HoleSetSeasonInfo");
        if (info != null)
        {
            // The feature flag's extra text is split on commas: the first part is the season text
            // and the second the dates. Parts past the second are ignored. With fewer than two
            // parts, or no flag, both labels keep their current text.
            string[] data = info.Extra.Split (new char[]{ ',' });
            if (2 <= data.Length)
            {
                seasonLabel.text = data [0]; // ex) 5月1日より
                dayLabel.text = data [1]; // ex)4/1~4/3
            }
        }
    }

    void UpdateClassIcon()
    {
        var info = WebAPIManager.GetInstance().CharacterInfo;
        // view
        int rank = info.Rank;
        PLAYER_RANK_DATA rankData = PlayerRankTable.GetRankData(rank);
        classIconSprite.spriteName = rankData.name;
        // Pointの取得はクラスアイコンと同じ
        int point = info.RankPoints;
        classIconPoint.text = string.Format("{0}pt", point);
        // The slider fills at 1000 points: 250 points gives 0.25.
        classIconSlider.sliderValue = point / 1000f;
        // reset class point
        foreach (GameObject obj in classPointMin)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in classPointMax)
        {
            obj.SetActive(false);
        }
        // 降格圏内
        if (info.IsRankDemotive())
        {
            foreach (GameObject obj in classPointMin)
            {
                obj.SetActive(true);
            }
        }
        // 昇格圏内
        if (info.IsRankPromotive())
        {
            foreach (GameObject obj in classPointMax)
            {
                obj.SetActive(true);
            }
        }
    }

    void OnClassButton()
    {
        classRewardWindow.Open();
    }

    void OnPressReturnButton()
    {
        // An open reward window takes the back press, so leaving the scene needs a second press.
        if (classRewardWindow.IsOpen)
        {
            classRewardWindow.Close();
            return;
        }

        SceneSelector.LoadMainMenu();
    }

    void SetActiveTouchScreen(bool isActive)
    {
        touchScreen.SetActive(isActive);
    }

    void OnOpenClassRewardWindow()
    {
        EnableArrowSprite(false);
    }

    void OnCloseClassRewardWindow()
    {
        EnableArrowSprite(true);
    }

    void EnableArrowSprite(bool enable)
    {
        arrowLeftSprite.enabled = enable;
        arrowRightSprite.enabled = enable;
    }
}
