/*
 * Alternates between the Normal and Enchant children under Root, fading the object in on each
 * cycle. Play starts the cycle, and Stop returns to Normal and destroys the tween.
 */
using UnityEngine;

public class ItemParameterSwitcher : MonoBehaviour
{
	private GameObject EnchantParameter;

	private GameObject NormalParameter;

	private TweenAlpha ta;

	private bool ShowNormalParameter = true;

	private void Awake()
	{
		EnchantParameter = base.gameObject.transform.FindChild("Root/Enchant").gameObject;
		NormalParameter = base.gameObject.transform.FindChild("Root/Normal").gameObject;
	}

	public void Play()
	{
		ShowNormalParameter = true;
		// The flag was set to true just before, so this call shows Normal and leaves Enchant
		// queued for the first finished fade.
		SwitchParameter();
		if (ta == null)
		{
			// The tween is built once and reused. It fades alpha from 0 to 1 over 2.3 seconds on
			// real time, so a paused time scale does not stop it.
			ta = TweenAlpha.Begin(base.gameObject, 2.3f, 1f);
			ta.method = UITweener.Method.Linear;
			ta.style = UITweener.Style.Once;
			ta.tweenGroup = 1;
			ta.syncRealTime = true;
			ta.animationCurve = new AnimationCurve(new Keyframe(0f, 1f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
			ta.from = 0f;
			ta.to = 1f;
			ta.onFinished = delegate
			{
				// The restart is scheduled through Invoke instead of being done directly inside
				// the tween's own finish callback.
				Invoke("OnTweenFinished", 0f);
			};
		}
		ta.Reset();
		ta.Play(true);
	}

	public void Stop()
	{
		ShowNormalParameter = true;
		SwitchParameter();
		if (ta != null)
		{
			NGUITools.Destroy(ta);
		}
	}

	private void SwitchParameter()
	{
		NormalParameter.SetActive(ShowNormalParameter);
		EnchantParameter.SetActive(!ShowNormalParameter);
		// The flag is applied first and then flipped, so each call shows the other panel on the
		// next call.
		ShowNormalParameter = !ShowNormalParameter;
	}

	public void OnTweenFinished()
	{
		ta.Reset();
		ta.Play(true);
		SwitchParameter();
	}
}
