/*
 * Maps the chosen SceneName to the matching SceneSelector load call, then finishes.
 */
using UnityEngine;
using Eagle;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Application)]
    public class SceneSelectorAction : FsmStateAction
    {
        /// <summary>
        /// Each value has its own case in OnEnter, so adding a value needs a new case or it only
        /// finishes.
        /// </summary>
        public enum SceneName
        {
            Title,
            CharacterSelect,
            MainMenu,
            GolfCourseScene,
            LockerRoom,
            Gacha,
            CourseSelect,
            ReplayCourseSelect,
        }

        public SceneName sceneName;

        public override void OnEnter()
        {
            switch(sceneName)
            {
            case SceneName.Title:
                SceneSelector.LoadTitle();
                break;
            case SceneName.CharacterSelect:
                SceneSelector.LoadCharacterSelect();
                break;
            case SceneName.MainMenu :
                SceneSelector.LoadMainMenu();
                break;
            case SceneName.GolfCourseScene:
                SceneSelector.LoadGolfCourseScene();
                break;
            case SceneName.LockerRoom:
                SceneSelector.LoadLockerRoom();
                break;
            case SceneName.Gacha:
                // Gacha is the only case that passes an argument, a fixed 0.
                SceneSelector.LoadGacha(0);
                break;
            case SceneName.CourseSelect:
                SceneSelector.LoadCourseSelect();
                break;
            case SceneName.ReplayCourseSelect:
                // ReplayCourseSelect calls LoadReplayHoleSetSelect, whose name differs from the
                // enum value.
                SceneSelector.LoadReplayHoleSetSelect();
                break;
            }
            // Runs right after the load request, for every value, including one with no matching
            // case.
            Finish();
        }
    }
}
