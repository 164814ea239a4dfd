/*
 * Offers to resume an interrupted nightmare stage. The first window's ID depends on IsHighStage;
 * Yes loads the nightmare scene, and No opens a confirm window whose No gives up the stage, then
 * clears the resume data and loads the main menu.
 */
using UnityEngine;
using Eagle;

public class NightmareBreakController : MonoBehaviour {
  const int HighNightmareBreakId = 102450;
  const int SuperNightmareBreakId = 102451;
  const int ConfirmNightmareBreakId = 102452;

  void Start() {
    int windowId = NightmareResumeData.IsHighStage () ? HighNightmareBreakId : SuperNightmareBreakId;
    CommonNPCWindow window = CommonNPCWindow.Open (windowId);
    window.OnYes += ContinueNightmareStage;
    window.OnNo += ShowConfirmDialog;
  }

  void ContinueNightmareStage() {
    SceneSelector.LoadNightmare ();
  }


  void ShowConfirmDialog() {
    CommonNPCWindow window = CommonNPCWindow.Open (ConfirmNightmareBreakId);
    window.OnYes += ContinueNightmareStage;
    window.OnNo += CloseNightnmareStage;
  }

  void CloseNightnmareStage() {
    NightmareStageTable.GiveupNightmareStage (() => {
      NightmareResumeData.ClearAll();
      SceneSelector.LoadMainMenu();
    });
  }
}
