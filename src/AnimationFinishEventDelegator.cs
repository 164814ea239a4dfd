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
		// The clip asset is shared: the first object to wake adds the event, which every object
		// playing the clip then gets once.
		if (System.Array.Exists(clip.events, e => e.functionName == "OnAnimationFinished")) {
			return;
		}
		AnimationEvent evt = new AnimationEvent();
		evt.functionName = "OnAnimationFinished";
		// The event is set at the clip's length so it fires on the final frame.
		evt.time = clip.length;
		clip.AddEvent(evt);
	}

	public void OnAnimationFinished() {
		delegatedTo.SendMessage(methodName);
	}
}
