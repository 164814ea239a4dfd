/*
 * Shows the round-clear logo with the round number, then Invoke closes it after showLogoTime
 * seconds and runs the stored callback.
 */
using UnityEngine;
using System;

public class TrialEventMapClearLogo : MonoBehaviour {

  #region インスペクタ変数

  [SerializeField]
  private UILabel roundCountLabel;
  
  [SerializeField]
  private float showLogoTime;

  #endregion

  #region プライベート変数

  Action onFinished;

  #endregion

  #region public methods

  public void Open(int roundCount, Action onFinished) {
    this.onFinished = onFinished;
    gameObject.SetActive(true);
    roundCountLabel.text = roundCount.ToString();

    Invoke("Close", showLogoTime);
  }

  #endregion

  #region プライベートメソッド
  #endregion

  #region 外部からの呼び出し

  void Close() {
    gameObject.SetActive(false);
    if(onFinished != null) {
      onFinished();
    }
  }

  #endregion
}
