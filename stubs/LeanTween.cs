// Stand-in for the LeanTween tween library: the calls the game makes, moving values over game time
// on the stand-in engine's frame loop. Not LeanTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a tween's target, progress setter, length and elapsed time, which the late-frame Update
/// advances; unlike LeanTween's LTDescr, it offers no setEase, setDelay or setOnComplete, so every
/// tween runs linearly with no callback.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal Action<float> apply;
    internal float duration, passed;
    internal bool paused;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween() => Engine.LateFrame += Update;

    public static LTDescr moveLocalX(GameObject target, float to, float time)
    {
        float from = target.transform.localPosition.x;
        return Add(target, time, t => target.transform.localPosition.x = Mathf.Lerp(from, to, t));
    }

    public static LTDescr moveLocalY(GameObject target, float to, float time)
    {
        float from = target.transform.localPosition.y;
        return Add(target, time, t => target.transform.localPosition.y = Mathf.Lerp(from, to, t));
    }

    /// <summary>Fades the colour of the object's SpriteRenderer.</summary>
    public static LTDescr color(GameObject target, Color to, float time)
    {
        var renderer = target.GetComponent<SpriteRenderer>();
        Color from = renderer.color;
        return Add(target, time, t => renderer.color = Color.Lerp(from, to, t));
    }

    /// <summary>Holds the object's running tweens where they are.</summary>
    public static void pause(GameObject target)
    {
        foreach (var tween in tweens) if (tween.target == target) tween.paused = true;
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        var tween = new LTDescr { target = target, duration = time, apply = apply };
        tweens.Add(tween);
        return tween;
    }

    static void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.target == null) { tweens.Remove(tween); continue; }
            if (tween.paused) continue;
            tween.passed += Time.deltaTime;
            tween.apply(tween.duration <= 0 ? 1 : tween.passed / tween.duration);
            if (tween.passed >= tween.duration) tweens.Remove(tween);
        }
    }
}
