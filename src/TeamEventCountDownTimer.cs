/*
 * Counts down to an end time given through SetTimer. In each frame where the clock reading has
 * changed, it fills separate hour, minute and second labels and/or one combined label. Once the
 * end has passed it shows zero.
 */
using System;
using UnityEngine;

public class TeamEventCountDownTimer : MonoBehaviour {
    [SerializeField]
    private UILabel hour;

    [SerializeField]
    private UILabel minute;

    [SerializeField]
    private UILabel second;

    [SerializeField]
    private UILabel all;

    /// <summary>
    /// Until SetTimer is called, endAt holds DateTime's default value, so the span is negative and
    /// the display reads zero.
    /// </summary>
    private DateTime updatedAt;
    private DateTime endAt;

    public void SetTimer(DateTime endAt)
    {
        this.endAt = endAt;
    }

    public void Update()
    {
        var now = DateTime.Now;
        // Skips the frame when DateTime.Now equals the value saved at the last update.
        if (now == updatedAt)
        {
            return;
        }

        updatedAt = now;

        // TimeSpan.Hours leaves out whole days, so a span of 1 day, 2 hours, 5 minutes and 9
        // seconds shows 2:05:09.
        var span = endAt - now;
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }

        // NOTE: TeamEventCounterTimer は共通化のためにコンポーネント設定で hour, minute, second を持たせる設計になっている。。
        //　なので、hour, minute, second はそろって設定してるか allのみ設定するかの2択 という実装になる
        if (hour != null && minute != null && second != null)
        {
            hour.text = string.Format("{0:D1}", span.Hours);
            minute.text = string.Format("{0:D2}", span.Minutes);
            second.text = string.Format("{0:D2}", span.Seconds);
        }
        
        if (all != null)
        {
            all.text = string.Format("{0:D1}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }
    }
}
