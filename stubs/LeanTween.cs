// Stand-in for LeanTween (outside code, not the library itself): tweens of an LTRect's position
// and alpha, run by the host's frames with Time.deltaTime, with only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub defines only two of LeanTween's easing types, while the real library offers many more,
/// and Advance eases every tween that is not easeOutQuad linearly.
/// </summary>
public enum LeanTweenType { linear, easeOutQuad }

public class LTRect
{
    public float x, y, width, height, alpha = 1;
    public LTRect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public Rect rect => new Rect(x, y, width, height);
}

public class LTDescr
{
    internal LTRect target;
    internal bool moves;
    internal Vector2 from, to;
    internal float time, delay, passed;
    internal bool started;
    internal LeanTweenType ease;
    internal Action<object> onComplete;
    internal object onCompleteParam;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

    /// <summary>Moves the value on by dt; true once the tween has ended.</summary>
    internal bool Advance(float dt)
    {
        passed += dt;
        if (passed < delay) return false;
        if (!started)
        {
            started = true;
            from = moves ? new Vector2(target.x, target.y) : new Vector2(target.alpha, 0);
        }
        float done = time <= 0 ? 1 : Math.Min(1, (passed - delay) / time);
        float k = ease == LeanTweenType.easeOutQuad ? 1 - (1 - done) * (1 - done) : done;
        if (moves)
        {
            target.x = Mathf.Lerp(from.x, to.x, k);
            target.y = Mathf.Lerp(from.y, to.y, k);
        }
        else target.alpha = Mathf.Lerp(from.x, to.x, k);
        return done >= 1;
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    internal static void Reset() => tweens.Clear();

    public static LTDescr alpha(LTRect ltRect, float to, float time) => Add(new LTDescr { target = ltRect, to = new Vector2(to, 0), time = time });
    public static LTDescr move(LTRect ltRect, Vector2 to, float time) => Add(new LTDescr { target = ltRect, moves = true, to = to, time = time });

    private static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Called by the host once a frame.</summary>
    internal static void update()
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (tween.Advance(Time.deltaTime))
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke(tween.onCompleteParam);
            }
    }
}
