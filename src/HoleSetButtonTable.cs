/*
 * Fills a UITable with either area buttons or numbered hole-set buttons. Each build first destroys
 * every existing child, then calls Reposition. OnClickHoleSetButton removes only the hole-set
 * buttons and leaves any area buttons in place.
 */
using UnityEngine;
using Eagle.UI;
using Solleren.Eagle.Network;
using System.Collections.Generic;

public class HoleSetButtonTable : UIBehaviour
{
    [SerializeField]
    List<GameObject> areaButtonPrefabs;
    [SerializeField]
    GameObject holeSetButtonPrefab;
    [SerializeField]
    UITable uiTable;

    void Awake()
    {
        // The table is taken from this same object, replacing any serialized reference.
        uiTable = GetComponent<UITable>();
    }

    void OnClickHoleSetButton()
    {
        // ホールセットを一度にすべて開放し削除する
        HoleSetButton[] holeSetButtons = GetComponentsInChildren<HoleSetButton>();
        foreach (HoleSetButton holeSetButton in holeSetButtons)
        {
            // Entries that Unity reports as destroyed are skipped.
            if (holeSetButton != null)
            {
                NGUITools.Destroy(holeSetButton.gameObject);
            }
        }
    }

    void Clear()
    {
        // Children are gathered first so that the destroy calls do not change the transform
        // hierarchy while it is being enumerated.
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in transform)
        {
            children.Add(child.gameObject);
        }
        foreach (GameObject child in children)
        {
            NGUITools.Destroy(child);
        }
        // Repositioning here lays out the now-empty table before new buttons are added.
        uiTable.Reposition();
    }

    public void CreateAreaButton()
    {
        Clear();
        List<int> courseCodes = CharacterHoleInfo.GetUnlockedCourseCodes();
        foreach(GameObject prefab in areaButtonPrefabs)
        {
            GameObject areaButtonObject = Instantiate(prefab) as GameObject;
            // Setting the parent keeps the world transform, so the prefab's local scale and
            // position are copied back afterwards.
            areaButtonObject.transform.parent = transform;
            areaButtonObject.transform.localScale = prefab.transform.localScale;
            areaButtonObject.transform.localPosition = prefab.transform.localPosition;
            AreaButton areaButton = areaButtonObject.GetComponent<AreaButton>();
            // アンロック判定
            areaButton.IsUnlock = courseCodes.Contains(areaButton.courceNo);
        }
        uiTable.Reposition();
    }

    public void CreateHoleSetButton()
    {
        Clear();

        // The hole-set codes depend on the character's current rank.
        List<int> currentHoleSetCodes = HoleSetTable.GetCurrentHoleSetCodes(WebAPIManager.GetInstance().CharacterInfo.Rank);
        HoleSetTable holeSetTable = MasterDataManager.Instance.Get<HoleSetTable>();

        // Displayed numbers start at 1 and follow the list order: the third code is shown as 3.
        int no = 1;
        foreach (int code in currentHoleSetCodes)
        {
            HOLE_SET_DATA data = holeSetTable.Get(code);

            GameObject holeSetButton = Instantiate(holeSetButtonPrefab) as GameObject;
            holeSetButton.transform.parent = transform;
            holeSetButton.transform.localScale = holeSetButtonPrefab.transform.localScale;
            holeSetButton.transform.localPosition = holeSetButtonPrefab.transform.localPosition;
            holeSetButton.GetComponent<HoleSetButton>().SetHoleInfo(no, data);

            no++;
        }
        uiTable.Reposition();
    }
}
