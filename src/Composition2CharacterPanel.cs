/*
 * Slides a character message panel in and out with its TweenPosition, playing forward to show it
 * and backward to hide it.
 */
using UnityEngine;

public class Composition2CharacterPanel : MonoBehaviour {

	[SerializeField]
	UILabel characterLabel;
	
	[SerializeField]
	UILabel infoCharacterLabel;
	
	TweenPosition tween;
	float defaultDuration;



	void Awake ()
	{
		tween = GetComponent<TweenPosition> ();
		// The inspector duration is saved so Show and Hide can restore it after ShowNow or HideNow
		// set it to zero for an instant jump.
		defaultDuration = tween.duration;
	}


	public void SetMessage (string msg)
	{
		characterLabel.text = msg;
	}


	public void Show () {
		tween.duration = defaultDuration;
		tween.Play (true);
	}



	public void Hide () {
		tween.duration = defaultDuration;
		tween.Play (false);
	}



	public void HideNow ()
	{
		tween.duration = 0f;
		tween.Play (false);
	}


	public void ShowNow ()
	{
		tween.duration = 0f;
		tween.Play (true);
	}
}
