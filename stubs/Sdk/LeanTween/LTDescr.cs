// Stands in for LeanTween's LTDescr, the description of one tween: its range, duration, easing and callbacks.
using System;

public class LTDescr
{
    internal readonly float from;
    internal readonly float to;
    internal readonly float time;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action<float> onUpdate;
    internal Action onComplete;

    internal LTDescr(float from, float to, float time)
    {
        this.from = from;
        this.to = to;
        this.time = time;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    /// <summary>The eased value at ratio (0..1) of the duration.</summary>
    internal float ValueAt(float ratio)
    {
        float change = to - from;
        if (ease == LeanTweenType.easeInOutQuad)
        {
            ratio /= 0.5f;
            if (ratio < 1)
            {
                return change / 2 * ratio * ratio + from;
            }
            ratio--;
            return -change / 2 * (ratio * (ratio - 2) - 1) + from;
        }
        // Every ease type but easeInOutQuad runs linearly in this stub, unlike LeanTween, which
        // gives each ease type its own curve.
        return from + change * ratio;
    }
}
