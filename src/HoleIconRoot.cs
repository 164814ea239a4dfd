/*
 * On start, matches each Hole button under this object, inactive ones included, to the player's
 * unlocked hole info for the selected course. It hands that info to the button, applies the
 * course's icon atlas, and then sends the tutorial start event.
 */
using UnityEngine;
using Solleren.Eagle.Network;
using Eagle;
using Eagle.UI;
using System.Collections.Generic;

public class HoleIconRoot : MonoBehaviour
{
	void Start () {
        UpdateHoleObjects();

        TutorialManager.Instance.SendEvent("TUTORIAL START", false);
    }

    private void UpdateHoleObjects()
    {
        int courseId = (int)SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
        List<CharacterHoleInfo> unlockedHoleInfos = CharacterHoleInfo.GetUnlockedHoleInfoList();
        Hole[] holes = GetComponentsInChildren<Hole>(true);

        foreach (var hole in holes)
        {
            CharacterHoleInfo info = unlockedHoleInfos.Find(delegate(CharacterHoleInfo x)
                {
                    // A hole matches only when course code, hole number and category all agree;
                    // Find returns null when none does, and the Hole then shows as locked.
                    return x.GetHoleData().master_course_code == courseId && x.GetHoleData().hole_num == hole.holeNum && x.GetHoleData().category == hole.holeCategory;
                }
            );
            hole.SetHoleInfo(info);

            string path = string.Format("UIs/HoleSelectHUD/Atlas/HoleChoiceIcon{0:D2}", courseId);
            GameObject atlasPrefab = Resources.Load(path) as GameObject;
            if (atlasPrefab != null)
            {
                UIAtlas atlas = atlasPrefab.GetComponent<UIAtlas>();
                hole.SetAtlas(atlas);
            }
        }
    }
}
