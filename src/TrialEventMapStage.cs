/*
 * Switches every sprite on the path after a stage between unlocked and locked art; when no path
 * object is assigned, nothing changes.
 */
using UnityEngine;

public class TrialEventMapStage : MonoBehaviour {
  #region インスペクタ変数

  [SerializeField]
  private GameObject nextPath;

  #endregion

  #region プライベート変数
  #endregion

  #region プライベートメソッド
  #endregion

  #region 外部からの呼び出し

  public void UpdateNextPath(bool isUnlocked) {
    if(nextPath == null)
      return;

    foreach(var sprite in nextPath.GetComponentsInChildren<UISprite>()) {
      sprite.spriteName = isUnlocked ? "unlock_1_on" : "unlock_1_off";
    }
  }

  #endregion
}
