/*
 * Plays a pop-in and a pop-out on this GameObject with tweens: fade-in grows from 0.01 scale past
 * 1.1 and settles at 1, while fade-out swells to 1.1 and then shrinks to 0.01 as alpha drops.
 */
using UnityEngine;

public class FadeAnimation : MonoBehaviour {
  void StartFadeInAnimation()
  {
    transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		GetComponentInChildren<UIWidget>().alpha = 1;
		TweenAlpha.Begin(this.gameObject, 0.4f, 1.0f);

		TweenScale tween = TweenScale.Begin(this.gameObject, 0.3f, new Vector3(1.1f, 1.1f, 1.1f ) );
		tween.eventReceiver = this.gameObject;
		// The follow-up is looked up by this method-name string, so renaming StartShrinkAnimation
		// breaks the chain without an error.
		tween.callWhenFinished = "StartShrinkAnimation";
  }

  void StartShrinkAnimation()
  {
    TweenScale.Begin(this.gameObject, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
  }

  void StartFadeOutAnimation()
  {
    transform.localScale = Vector3.one;
		GetComponentInChildren<UIWidget>().alpha = 1;

		TweenScale tween = TweenScale.Begin(this.gameObject, 0.1f, new Vector3(1.1f, 1.1f, 1.1f ) );
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "StartExpansionAnimation";
  }

  void StartExpansionAnimation()
  {
		TweenAlpha.Begin(this.gameObject, 0.3f, 0.01f);

		TweenScale.Begin(this.gameObject, 0.2f, new Vector3(0.01f, 0.01f, 0.01f));
  }
}
