/*
 * Slides itself left by the width of its filter background on one click and back on the next.
 * Awake records the starting local position and that width, which is read from the background's x
 * scale.
 */
using UnityEngine;
using System.Linq;

public class CompositionItemFilterPanel : MonoBehaviour {
	private float dialogTweenDuration = 0.5f;
	
	private Vector3 initialPosition;
	private float dialogWidth;
	private bool isPanelOpened;
	
	private void Awake () {
		this.initialPosition = this.transform.localPosition;
		this.dialogWidth = this.transform.Find("Button Bgslide/Bg Filter").localScale.x;
	}
	
	private void OnClick () {
		this.TweenPanel();
	}
	
	private void TweenPanel () {
		// Every click plays the object's one tween afresh.
		TweenPosition tween = TweenPosition.Begin(this.gameObject, this.dialogTweenDuration, GetTweenToPosition());
		tween.from = GetTweenFromPosition() ;
		// The flag flips only after both positions are read. With x of 0 and a width of 300, the
		// first click tweens from 0 to -300 and the second click tweens from -300 back to 0.
		this.isPanelOpened = !isPanelOpened;
	}
	
	private Vector3 GetTweenFromPosition() {
		return this.isPanelOpened ? new Vector3(this.initialPosition.x - this.dialogWidth, this.initialPosition.y, this.initialPosition.z) : this.initialPosition;
	}
	
	private Vector3 GetTweenToPosition() {
		return this.isPanelOpened ? this.initialPosition : new Vector3(this.initialPosition.x - this.dialogWidth, this.initialPosition.y, this.initialPosition.z);
	}
}
