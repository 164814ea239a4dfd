/*
 * Relays named animation events from the required Animation component into five Action fields,
 * invoking each one only when a handler is set; the finish event also stops the Animation before
 * notifying.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class EnchantAnimationEventReciever : MonoBehaviour
{
    public Action onStartRandomAnimation;
    public Action onStopNumberAnimation;
    public Action onStopIconAnimation;
    public Action onFinishAnimation;
    public Action onSkipPoint;

    private Animation animation;

    public void Awake()
    {
        // Cached once so OnFinishAnimation can stop the clip without another component lookup.
        this.animation = base.GetComponent<Animation>();
    }

    public void OnStartRandomAnimaiton()
    {
        if (this.onStartRandomAnimation != null)
        {
            this.onStartRandomAnimation();
        }
    }

    public void OnStopNumberTextAnimation()
    {
        if (this.onStopNumberAnimation != null)
        {
            this.onStopNumberAnimation();
        }
    }

    public void OnStopIconAnimation()
    {
        if (this.onStopIconAnimation != null)
        {
            this.onStopIconAnimation();
        }
    }

    public void OnFinishAnimation()
    {
        // Stopped first, so the clip no longer plays by the time the finish handler runs.
        this.animation.Stop();
        if (this.onFinishAnimation != null)
        {
            this.onFinishAnimation();
        }
    }

    public void OnSkipPoint()
    {
        if (this.onSkipPoint != null)
        {
            this.onSkipPoint();
        }
    }
}
