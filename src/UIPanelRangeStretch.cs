/*
 * At start, sets the panel's clip range either to the screen width in UI units or to the target
 * object's scale, then subtracts positionX from both the centre x and the width.
 */
using UnityEngine;

public class UIPanelRangeStretch : MonoBehaviour {
	[SerializeField]
	GameObject targetObject;
	[SerializeField]
	int positionX;

	void Start () {
		UIPanel panel = this.GetComponent<UIPanel> ();
		Vector4 range = panel.clipRange;

		if (targetObject == null)
		{
			UIRoot uiRoot = transform.root.GetComponentInChildren<UIRoot> ();
			// For example, a 1080 px high screen with manualHeight 720 gives a factor of 1.5, so a
			// 1920 px width becomes 1280 units centred at 640.
			float factor = (float)Screen.height / uiRoot.manualHeight;
			range.x = Screen.width / factor / 2.0f;
			range.z = Screen.width / factor;
		}
		else
		{
			range.x = targetObject.transform.localScale.x / 2;
			range.y = -0;
			range.z = targetObject.transform.localScale.x;
			range.w = targetObject.transform.localScale.y;
		}

		range.x -= this.positionX ;


		range.z -= this.positionX;

		panel.clipRange = range;
	}
}
