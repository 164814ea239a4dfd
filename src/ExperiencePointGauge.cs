/*
 * Animates an experience gauge that fills per frame, wraps every 500 points and reports a
 * level-up. Current points come from SharedObjectManager under "ExperiencePoint", and the level
 * comes from WebAPIManager, falling back to 1 when not logged in. ShowAnimation adds the 275-point
 * field value and writes the wrapped total back. On any level-up it also stores 5 extra equipment
 * points, and only then starts StartGauge, whose report reads the new equipment total.
 */
using UnityEngine;
using System.Collections;
using Eagle;

/// <summary>
/// 経験値ゲージ
/// </summary>
public class ExperiencePointGauge : MonoBehaviour {
    private UISlider experiencePointGauge;
    [SerializeField]
    private UILabel experienceLabel;
    [SerializeField]
    private UILabel reportLabel;

    private readonly int experiencePoint = 275;
    private readonly int maxExperiencePoint = 500;

    private void Awake() {
        this.experiencePointGauge = GetComponentInChildren<UISlider>();
    }

    private int GetPlayerLevel() {
        var webAPIManager = WebAPIManager.GetInstance();
        if (webAPIManager.IsLoggedIn()) {
            return webAPIManager.CharacterInfo.Level;
        }

        return 1;
    }

    private int GetExperiencePointOfLocalStorage() {
        var exp = SharedObjectManager.Get("ExperiencePoint");
        return exp == null ? 0 : (int)exp;
    }

    private int GetEquipmentPoint() {
        var ep = SharedObjectManager.Get("EquipmentPoint");
        return ep == null ? 0 : (int)ep;
    }

    private void SetExperienceLabel(int level, int exp) {
        this.experienceLabel.text = string.Format("Lv.{0}     {1}/{2}", level, exp, this.maxExperiencePoint);
    }

    private void SetReportLabel(int prevLevel, int resultLevel, int prevEquipmentPoint) {
        this.reportLabel.text = string.Format("Level up!\nLv {0} -> {1}\n+ {2} EP\nEP {3} -> {4}",
                                              prevLevel, resultLevel, GetEquipmentPoint() - prevEquipmentPoint, prevEquipmentPoint, GetEquipmentPoint());
    }

    private void SetExpInfo() {
        int exp = GetExperiencePointOfLocalStorage();
        this.experiencePointGauge.sliderValue = (float)exp / this.maxExperiencePoint;

        SetExperienceLabel(GetPlayerLevel(), exp);
    }

    private void ShowAnimation() {
        int playerLevel = GetPlayerLevel();
        int experiencePoint = GetExperiencePointOfLocalStorage();
        int equipmentPoint = GetEquipmentPoint();

        int totalExperiencePoint = experiencePoint + this.experiencePoint;
        // Example: stored 400 plus 275 gives 675; 675 % 500 stores 175, and 675 / 500 = 1 triggers
        // the equipment bonus.
        int resultExperiencePoint = totalExperiencePoint % this.maxExperiencePoint;

        SharedObjectManager.Register("ExperiencePoint", resultExperiencePoint);

        if ((totalExperiencePoint / this.maxExperiencePoint) != 0) {
            SharedObjectManager.Register("EquipmentPoint", equipmentPoint + 5);
        }

        StartCoroutine(StartGauge(playerLevel, experiencePoint, totalExperiencePoint, equipmentPoint));
    }

    private IEnumerator StartGauge(int playerLevel, int experiencePoint, int totalExperiencePoint, int equipmentPoint) {
        int prevLevel = playerLevel;

        // Runs levelUpTimes + 1 passes: each full pass fills to 1, raises the shown level and
        // resets the bar to 0; the last fills to remainder / 500. For 675: one full pass, then a
        // fill to 0.35 ending at 175.
        var levelUpTimes = totalExperiencePoint / this.maxExperiencePoint;
        var remainder = totalExperiencePoint % this.maxExperiencePoint;

        var levelupFlag = !(levelUpTimes == 0);

        while (levelUpTimes >= 0) {
            var targetValue = (levelUpTimes > 0) ?
                              1 : (float)remainder / this.maxExperiencePoint;

            while (this.experiencePointGauge.sliderValue < targetValue) {
                // Grows by Time.deltaTime each frame, so an empty-to-full fill takes about one
                // second.
                this.experiencePointGauge.sliderValue += 1.0f * Time.deltaTime;
                SetExperienceLabel(playerLevel, (int)(this.experiencePointGauge.sliderValue * this.maxExperiencePoint));
                yield return 0;
            }

            if (levelUpTimes == 0) {
                SetExperienceLabel(playerLevel, remainder);
                if (levelupFlag) {
                    // The reported gain is the stored equipment total minus the value captured
                    // before the bonus, e.g. +5.
                    SetReportLabel(prevLevel, playerLevel, equipmentPoint);
                }
                yield break;
            } else {
                playerLevel++;
                this.experiencePointGauge.sliderValue = 0;
                levelUpTimes--;
            }
        }
    }
}
