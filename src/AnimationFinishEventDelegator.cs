using UnityEngine;

/// <summary>
/// Sends methodName to delegatedTo when the animation's default clip ends.
/// </summary>
public class AnimationFinishEventDelegator : MonoBehaviour {
	public GameObject delegatedTo;
	public string methodName;
	// Use this for initialization
	void Awake () {
		AnimationClip clip = animation.clip;
		AnimationEvent evt = new AnimationEvent();
		evt.functionName = "OnAnimationFinished";
		// The event is set at the clip's length so it fires on the final frame; it is added to the
		// shared clip asset in every Awake.
		evt.time = clip.length;
		clip.AddEvent(evt);
	}

	public void OnAnimationFinished() {
		delegatedTo.SendMessage(methodName);
	}
}
