/*
 * Shows load progress as a whole percent found by flooring: UpdateLabel turns 0.456 into "45%" on
 * the label at the fixed child path.
 */
using UnityEngine;

public class UpdateProgressLabel : MonoBehaviour {

	private UILabel progresslabel;

	// Use this for initialization
	void Start () {
		this.progresslabel = transform.FindChild("Loading Camera/NowLoading Anchor/NowLoading Panel/progressLabel").GetComponent<UILabel>();
	}
	
	void UpdateLabel(float progress)
	{
		float percent = Mathf.Floor(progress * 100.0f);
		this.progresslabel.text = percent + "%";
	}
}
