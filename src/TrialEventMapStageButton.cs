/*
 * A map stage button. The HUD sets StageNumber, IsClear, IsCurrent and IsEnemy before calling
 * UpdateInfo. UpdateInfo refreshes the icons, label and enemy sprite. For the current stage it
 * also adds an effect at the avatar locator and scrolls the map to the button. Clicks are passed
 * on as events carrying the button.
 */
using UnityEngine;
using System;

public class TrialEventMapStageButton : MonoBehaviour {

  #region インスペクタ変数
  
  [SerializeField]
  private UILabel numberLabel;

  [SerializeField]
  private UISprite stageIcon;

  [SerializeField]
  private UISprite clearIcon;

  [SerializeField]
  private UISprite charaEnemy;

  [SerializeField]
  private UISprite smashIcon;

  [SerializeField]
  private GameObject iconOnBg;

  [SerializeField]
  private Transform avatarLocator;

  [SerializeField]
  private GameObject avatarEffectPrefab;

  #endregion

  #region プライベート変数

  static readonly Color32 normalColor = new Color32(255, 255, 255, 255);
  static readonly Color32 labelOffColor = new Color32(143, 143, 143, 255);
  static readonly Color32 buttonOffColor = new Color32(152, 152, 152, 255);

  #endregion

  #region プロパティ

  public Transform AvatarLocator {
    get { return avatarLocator; }
  }

  public int StageNumber {
    get;
    set;
  }

  public bool IsClear {
    get;
    set;
  }

  public bool IsCurrent {
    get;
    set;
  }

  /// <summary>
  /// A stage that is neither cleared nor current counts as locked.
  /// </summary>
  public bool IsLocked {
    get { return !IsClear && !IsCurrent; }
  }

  public bool IsEnemy {
    get;
    set;
  }

  #endregion

  #region 基底クラスのセット
  #endregion

  #region プライベートメソッド

  void OnClickStageButton() {
    if(onClickButton != null) {
      onClickButton(this);
    }
  }

  void OnClickMemberAvatar() {
    if(onClickMemberAvatar != null) {
      onClickMemberAvatar(this);
    }
  }

  #endregion

  #region 外部からの呼び出し

  public event Action<TrialEventMapStageButton> onClickButton;
  public event Action<TrialEventMapStageButton> onClickMemberAvatar;

  public void UpdateInfo() {
    UpdateStageButton();
    // Called here with enemy id 0; the HUD calls it again with the real id once the replay data
    // arrives.
    UpdateCharaEnemy();
    SetupAvatarLocator();
    CenteringCurrentStage();

    // A cleared enemy stage shows the smash icon in place of the clear icon.
    clearIcon.enabled = IsClear && !IsEnemy;
    smashIcon.enabled = IsClear && IsEnemy;

    numberLabel.text = StageNumber.ToString();
    numberLabel.color = IsLocked ? labelOffColor : normalColor;
    iconOnBg.SetActive(IsCurrent);
  }

  private void UpdateStageButton() {
    if(IsEnemy) {
      stageIcon.spriteName = "Icon Boss1";
    }
    else {
      stageIcon.spriteName = IsLocked ? "Icon Off" : "Icon On";
    }
    stageIcon.color = IsLocked ? buttonOffColor : normalColor;
  }

  public void UpdateCharaEnemy(int enemyId = 0) {
    // The enemy sprite shows only while the enemy stage is not cleared. Its name joins the id and
    // a state; for example, id 12 on the current stage gives "Chara12 On".
    charaEnemy.enabled = IsEnemy && !IsClear;
    if(!IsEnemy)
      return;

    var wakeFlag = IsLocked ? "Off" : "On";
    charaEnemy.spriteName = string.Format("Chara{0} {1}", enemyId, wakeFlag);
    charaEnemy.MakePixelPerfect();
  }

  void SetupAvatarLocator() {
    if(IsCurrent) {
      NGUITools.AddChild(avatarLocator.gameObject, avatarEffectPrefab);
    }
  }

  /// <summary>
  /// Maps the button's position onto the scroll range from 0 to 1, measured from the left edge of
  /// the clip. For example, content width 2000, clip 800 and button x 1000 give (1000-400)/1200 =
  /// 0.5.
  /// </summary>
  void CenteringCurrentStage() {
    if(!IsCurrent)
      return;

    var draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    var panel = draggablePanel.panel;
    var fullWidth = draggablePanel.bounds.size.x;
    var clipWidth = panel.clipRange.z;
    
    // コンテンツ全体がクリップ幅よりも小さい場合は当然ドラッグできないし…
    if(fullWidth <= clipWidth)
      return;

    var localPos = panel.transform.InverseTransformPoint(transform.position);
    var relativeX = (localPos.x - clipWidth * 0.5f) / (fullWidth - clipWidth);
    draggablePanel.relativePositionOnReset = new Vector2(relativeX, 0);
    draggablePanel.ResetPosition();
  }

  #endregion
}
