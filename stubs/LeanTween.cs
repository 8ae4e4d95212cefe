// Stand-in for the LeanTween tweening library: tweens advance with the stand-in engine's frames,
// reach their target and then call their completion.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutBounce }

public class LTDescr
{
    internal GameObject target;
    internal float time, elapsed;
    internal Action<float> apply;
    internal Action onComplete;
    internal Func<float, float> ease = p => p;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType type)
    {
        ease = type == LeanTweenType.easeInOutBounce ? p => p < 0.5f ? (1f - OutBounce(1f - 2f * p)) / 2f : (1f + OutBounce(2f * p - 1f)) / 2f : p => p;
        return this;
    }

    public LTDescr setEaseOutBounce()
    {
        ease = OutBounce;
        return this;
    }

    static float OutBounce(float p)
    {
        if (p < 1f / 2.75f) return 7.5625f * p * p;
        if (p < 2f / 2.75f) return 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f;
        if (p < 2.5f / 2.75f) return 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f;
        return 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        var tween = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        var from = t.position;
        return Add(gameObject, time, p => t.position = Vector3.Lerp(from, to, p));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        float from = t.localPosition.x;
        return Add(gameObject, time, p => t.localPosition.x = from + (to - from) * p);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        float from = t.localPosition.y;
        return Add(gameObject, time, p => t.localPosition.y = from + (to - from) * p);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => scale(gameObject.transform, to, time);

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time) => scale((Transform)rectTransform, to, time);

    static LTDescr scale(Transform t, Vector3 to, float time)
    {
        var from = t.localScale;
        return Add(t.gameObject, time, p => t.localScale = Vector3.Lerp(from, to, p));
    }

    /// <summary>Turns by the given degrees about z.</summary>
    public static LTDescr rotate(RectTransform rectTransform, float degrees, float time)
    {
        var from = rectTransform.localRotation;
        return Add(rectTransform.gameObject, time, p => rectTransform.localRotation = from * Quaternion.AngleAxis(degrees * p, Vector3.forward));
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        var image = rectTransform.GetComponent<UnityEngine.UI.Image>();
        float from = image.color.a;
        return Add(rectTransform.gameObject, time, p => image.color.a = from + (to - from) * p);
    }

    /// <summary>Drops every tween of the object, with no completion.</summary>
    public static void cancel(GameObject gameObject) => tweens.RemoveAll(tween => tween.target == gameObject);

    internal static void Advance(float deltaTime)
    {
        foreach (var tween in tweens.ToList())
        {
            if (!tween.target)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += deltaTime;
            float p = Math.Min(1f, tween.elapsed / tween.time);
            tween.apply(p >= 1f ? 1f : tween.ease(p));
            if (p >= 1f)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    internal static void Clear() => tweens.Clear();
}
