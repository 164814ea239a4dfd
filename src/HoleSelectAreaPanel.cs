/*
 * Manages the horizontally dragged area strip of the hole-select screen. Start finds the HUD on
 * the root, sizes the panel's clip window to the screen width in UI units, sets the left and right
 * scroll limits, and scrolls to the last selected course's button. Every frame it lights the HUD's
 * left or right guide icon near a limit and records whether the strip is overscrolled past one.
 * When a drag finishes in that state, the HUD loads the previous or next hole-select scene.
 */
using UnityEngine;
using System.Linq;

public class HoleSelectAreaPanel : MonoBehaviour
{
    [SerializeField]
    private Transform areaBackground;

    private float limitLeftPosition;
    private float limitRightPosition;
    private float margin = 50f;
    private float outsideMargin = 150f;
    private UIPanel panel;
    private HoleSelectHUD hud;
    private bool isEdge = false;
    private CourseButton[] courseButtons;
    private float draggableSize;
    private UIPanel uiPanel;

    private void Update()
    {
        UpdateGuideIcon();
        CheckEdge();
    }

    private void Start()
    {
        hud = transform.root.GetComponent<HoleSelectHUD>();
        courseButtons = this.gameObject.GetComponentsInChildren<CourseButton>();
        Transform background1 = transform.FindChild("DragContents/Background1");
        uiPanel = GetComponent<UIPanel>();

        if (background1 != null)
        {
            // Width of the draggable content; it stays 0 if Background1 is missing.
            draggableSize = background1.localScale.x;
        }
        // Init must run before the centering step, because it resets the position and rewrites the
        // clip range that centering reads.
        Init();
        UpdateGuideIcon();
        AdjustLastSelectAreaCentering();
    }

    private void AdjustLastSelectAreaCentering()
    {
        object lastCourseNumObject = Eagle.SharedObjectManager.Get(CourseButton.sharedKeySelectCourse);
        if (lastCourseNumObject != null && courseButtons.Length > 0)
        {
            var courseButton = courseButtons.Where(button => button.CourseNum == (int)lastCourseNumObject).FirstOrDefault();
            if (courseButton == null)
            {
                return;
            }

            float halfRectLength = uiPanel.clipRange.z / 2;
            // A button within the first half-screen is already visible from the start position, so
            // nothing moves.
            if (courseButton.transform.localPosition.x <= halfRectLength) { return; }
            // Clamps the view centre so the view never passes the content's right end: with a
            // half-width of 500 and a content width of 3000, a button at x 2800 is centred at
            // 2500.
            float localPositionX = courseButton.transform.localPosition.x > draggableSize - halfRectLength ? draggableSize - halfRectLength : courseButton.transform.localPosition.x;
            
            transform.localPosition = new Vector3(-(localPositionX - halfRectLength) , transform.localPosition.y, transform.localPosition.z);
            uiPanel.clipRange = new Vector4(localPositionX, uiPanel.clipRange.y, uiPanel.clipRange.z, uiPanel.clipRange.w);
        }
    }
    
    private void Init()
    {
        transform.localPosition = Vector3.zero;

        UIRoot root = transform.root.GetComponentInChildren<UIRoot>();
        // The ratio converts pixels to UI units. A 1920x1080 screen with manualHeight 640 gives a
        // ratio of 1.6875, a visible width of about 1138, and a left limit of about 569, which is
        // the view centre when scrolled fully left.
        float ratio = (float)Screen.height / root.manualHeight;

        panel = GetComponent<UIPanel>();

        Vector4 clipRange = panel.clipRange;
        clipRange.x = Screen.width / ratio / 2;
        clipRange.z = Screen.width / ratio;
        clipRange.w = areaBackground.localScale.y;

        panel.clipRange = clipRange;

        limitLeftPosition = ((float)Screen.width / ratio) / 2;
        limitRightPosition = areaBackground.localScale.x - limitLeftPosition;

        Transform contents = transform.FindChild("Area Drag Panel Contents");

        // Without the contents child, the collider and the drag-finished handler are never set up,
        // so a drag can never switch scenes.
        if (contents == null)
        {
            return;
        }

        contents.localPosition = new Vector3(areaBackground.localScale.x / 2, 0, 0);
        // The collider spans the whole background, so a drag can start anywhere on the strip.
        contents.GetComponent<BoxCollider>().size = areaBackground.localScale;

        GetComponent<UIDraggablePanel>().onDragFinished += OnDragFinished;
    }

    private void OnDragFinished()
    {
        if (hud == null)
        {
            return;
        }

        // isEdge was set by CheckEdge during the drag, so a scene loads only after an overscroll;
        // the clip position picks which side.
        if ((panel.clipRange.x < limitLeftPosition + margin) && isEdge)
        {
            hud.LoadPrevHoleSelectScene();
        }
        else if (panel.clipRange.x > limitRightPosition - margin && isEdge)
        {
            hud.LoadNextHoleSelectScene();
        }
    }

    private void UpdateGuideIcon()
    {
        if (hud == null)
        {
            return;
        }

        bool leftActive = panel.clipRange.x < limitLeftPosition + margin;
        bool rightActive = panel.clipRange.x > limitRightPosition - margin;

        hud.SetActiveGuideIcon(leftActive, rightActive);
    }

    private void CheckEdge()
    {
        // Only an overscroll of more than outsideMargin past a limit counts as an edge, so simply
        // stopping near the end does not switch scenes.
        isEdge = panel.clipRange.x < limitLeftPosition - outsideMargin
            || panel.clipRange.x > limitRightPosition + outsideMargin;
    }
}
