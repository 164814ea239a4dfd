/*
 * Drives one hole button on the hole-select screen: its board sprite, colours, label position,
 * medals, hole-in-one badge and lock button all follow from the CharacterHoleInfo passed to
 * SetHoleInfo, where null means the hole is locked. Awake must run first, since it reads the
 * selected course id from the shared store, loads that course's master data, finds the child
 * widgets and swaps in the course's icon atlas. After that, SetHoleInfo refreshes every visual in
 * one pass, and a click is forwarded to ancestors only for unlocked holes.
 */
using UnityEngine;
using System.Linq;
using Eagle;
using Eagle.UI;
using Solleren.Eagle.Network;

public class Hole : MonoBehaviour
{
    public static readonly string sharedKeySelectHole = "SelectCourse";
    public static readonly string sharedKeyUnlockHoleList = "UnlockHoleList";

    private static readonly Color32 iconColorLocked = new Color32(50, 50, 50, 255);
    private static readonly Color32 iconColorUnlocked = new Color32(255, 255, 255, 255);
    private static readonly Color32 fontColorLocked = new Color32(29, 22, 15, 255);
    private static readonly Color32 fontColorUnlocked = new Color32(66, 52, 35, 255);
    private static readonly Color32 fontWhiteColorLockedArea = new Color32(100, 100, 100, 255);
    private static readonly Color32 fontWhiteColorUnlockedArea = new Color32(255, 255, 255, 255);

    public int holeNum;
    public HOLE_CATEGORY holeCategory;

    private int courseId;
    private COURSE_DATA courseData;
    private Solleren.Eagle.Network.CharacterHoleInfo holeInfo;
    public int StrokeRecord
    {
        get
        {
            // Both a missing holeInfo (a locked hole) and a null record read as 0, so 0 means no
            // recorded score; UpdateMedal relies on this to skip holes that were never finished.
            return (holeInfo != null && holeInfo.StrokeRecord != null) ? (int)holeInfo.StrokeRecord : 0;
        }
        private set
        {
            if (holeInfo != null)
            {
                holeInfo.StrokeRecord = value;
            }
        }
    }
    public int PlayPointsRecord
    {
        get
        {
            // Same rule as StrokeRecord: a locked or unrecorded hole reads as 0.
            return (holeInfo != null && holeInfo.PlayPointsRecord != null) ? (int)holeInfo.PlayPointsRecord : 0;
        }
        private set
        {
            if (holeInfo != null)
            {
                holeInfo.PlayPointsRecord = value;
            }
        }
    }

    private UIImageButton imageButton;
    private UISprite board;
    private UILabel holeLabel;
    private GameObject holeInOneObject;
    private GameObject medal1;
    private GameObject medal2;
    private GameObject medal3;

    private bool IsUnlocked()
    {
        // A hole counts as unlocked exactly when SetHoleInfo received a non-null info; every
        // colour, lock and click decision goes through this check.
        return holeInfo != null;
    }

    private void Awake()
    {
        // Precondition: the selected course id must already be stored under the course button's
        // shared key, because the unboxing cast fails on null.
        courseId = (int)SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
        courseData = MasterDataManager.Instance.Get<CourseTable>().Get(courseId);

        imageButton = GetComponent<UIImageButton>();
        board = transform.FindChild("Board Root/Board").GetComponent<UISprite>();
        holeLabel = transform.FindChild("Hole Label").GetComponent<UILabel>();
        medal1 = transform.FindChild("Medals/Medal1").gameObject;
        medal2 = transform.FindChild("Medals/Medal2").gameObject;
        medal3 = transform.FindChild("Medals/Medal3").gameObject;
        holeInOneObject = transform.FindChild("HoleIn1").gameObject;
        holeInOneObject.SetActive(false);
        medal1.SetActive(false);
        medal2.SetActive(false);
        medal3.SetActive(false);
        // Must come after the child lookups, because SetAtlas ends in UpdateBoard, which uses
        // board, imageButton and holeInOneObject; holeInfo is still null here, so the board gets
        // its non-hole-in-one sprite.
        SetAtlas(courseId);
    }

    private void SetAtlas(int courseId)
    {
        // The course id is zero-padded to two digits, so course 3 loads the resource
        // "HoleChoiceIcon03"; if no such prefab exists, the current atlas stays and the board is
        // not refreshed.
        string path = string.Format("HoleChoiceIcon{0:D2}", courseId);
        GameObject atlasPrefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (atlasPrefab == null) { return; }

        UIAtlas atlas = atlasPrefab.GetComponent<UIAtlas>();
        board.atlas.replacement = atlas;

        UpdateBoard();
    }

    public void SetHoleInfo(Solleren.Eagle.Network.CharacterHoleInfo holeInfo)
    {
        // Stored before the updates, since each of them reads holeInfo through StrokeRecord or
        // IsUnlocked.
        this.holeInfo = holeInfo;
        UpdateBoard();
        UpdateLabel();
        UpdateMedal();
        UpdateColor();
        UpdateLockButton();
    }

    private void UpdateColor()
    {
        board.color = GetHoleIconColor();
        holeLabel.color = GetFontColor();
    }

    private Color32 GetHoleIconColor()
    {
        return IsUnlocked() ? iconColorUnlocked : iconColorLocked;
    }

    private Color32 GetFontColor()
    {
        if (courseData.holeLabelFontWhite)
        {
            return IsUnlocked() ? fontWhiteColorUnlockedArea : fontWhiteColorLockedArea;
        }

        return IsUnlocked() ? fontColorUnlocked : fontColorLocked;
    }

    private void UpdateBoard()
    {
        // The hole-in-one badge shows only for a record of exactly one stroke.
        holeInOneObject.SetActive(StrokeRecord == 1);
        board.spriteName = imageButton.normalSprite = GetBoardSpriteName(HOLE_CATEGORY.NORMAL, false);
        imageButton.pressedSprite = GetBoardSpriteName(HOLE_CATEGORY.HARD, true);
    }

    private string GetBoardSpriteName(HOLE_CATEGORY category, bool isActive)
    {
        string categoryName = (holeCategory == HOLE_CATEGORY.NORMAL) ? "Nomal" : "Hard";
        string holeInOneSuffix = (StrokeRecord == 1) ? "_HIO" : string.Empty;
        string state = isActive ? "on" : "off";
        // Produces names such as "Hard_HIO_on" for a hard hole with a one-stroke record and
        // isActive true, or "Nomal_off" for a normal hole with any other record.
        return string.Format("{0}{1}_{2}", categoryName, holeInOneSuffix, state);
    }

    private void UpdateLabel()
    {
        Vector3 offset = holeLabel.transform.localPosition;
        // Moves the label from its current local position by this course's label offsets.
        offset.x += courseData.holeLabelOffsetX;
        offset.y += courseData.holeLabelOffsetY;
        holeLabel.transform.localPosition = offset;
    }

    private void UpdateMedal()
    {
        // A zero record means locked or never finished, so no medals show; past this check
        // holeInfo is non-null.
        if (StrokeRecord == 0)
        {
            return;
        }

        HOLE_DATA holeData = holeInfo.GetHoleData();
        // Thresholds are par minus 1, 2 and 3, floored at 1. On par 4, a score of 3 earns one
        // medal, 2 earns two and 1 earns three. On par 3, the thresholds are 2, 1 and 1, so only a
        // hole-in-one earns more than one medal. Any one-stroke record lights all three.
        medal1.SetActive(StrokeRecord <= Mathf.Max(1, holeData.par - 1));
        medal2.SetActive(StrokeRecord <= Mathf.Max(1, holeData.par - 2));
        medal3.SetActive(StrokeRecord <= Mathf.Max(1, holeData.par - 3));

        // The hole-in-one badge moves with the medals, so the course's medal offset applies to it
        // too.
        GameObject[] medals = new GameObject[] { medal1, medal2, medal3, holeInOneObject };
        foreach (var medal in medals)
        {
            Vector3 offset = medal.transform.localPosition;
            offset.x += courseData.holeMedalOffsetX;
            offset.y += courseData.holeMedalOffsetY;
            medal.transform.localPosition = offset;
        }
    }

    private void UpdateLockButton()
    {
        // Without a lock button among the children, lock handling is skipped entirely.
        HoleLockButton lockButton = GetComponentInChildren<HoleLockButton>();
        if (lockButton == null)
        {
            return;
        }

        if (IsUnlocked())
        {
            lockButton.gameObject.SetActive(false);
        }
        else
        {
            lockButton.gameObject.SetActive(true);
            var holes = MasterDataManager.Instance.Get<HoleTable>().GetHolesInCourse(courseId);
            // Finds the master hole in this course with the same number and category and gives its
            // code to the lock button.
            lockButton.HoleId = holes.Values.FirstOrDefault(h => h.hole_num == this.holeNum && h.category == this.holeCategory).code;
        }
    }

    private void OnClick()
    {
        if (IsUnlocked())
        {
            // The unlocked hole's info travels with the message, so the ancestor handler knows
            // which hole was picked.
            SendMessageUpwards("OnHoleButtonClick", holeInfo);
        }
    }

    public void SetAtlas(UIAtlas atlas)
    {
        // This public overload sets the atlas on the image button's target widget, whereas the
        // private overload takes a course id and sets a replacement on the board's atlas.
        GetComponent<UIImageButton>().target.atlas = atlas;
    }
}
