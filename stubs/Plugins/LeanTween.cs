// Stand-in for the LeanTween plug-in (its Hashtable API): move, scale and alpha tweens stepped
// every frame with the easing curves by name. Options: delay, ease, onComplete (a message sent to
// the tweened object, or an Action), useEstimatedTime (unscaled time, so a paused game still tweens).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
    easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
    easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
}

public class LeanTween : MonoBehaviour
{
    class Tween
    {
        public GameObject target;
        public Action<float> apply;
        public float time, delay, passed;
        public LeanTweenType ease = LeanTweenType.linear;
        public object onComplete;
        public bool estimated;
    }

    static LeanTween runner;
    readonly List<Tween> tweens = new List<Tween>();

    /// <summary>
    /// Returns nothing in this stub, unlike LeanTween, which returns a handle for the new tween;
    /// scale and alpha are the same.
    /// </summary>
    public static void move(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        Vector3 from = Vector3.zero;
        Add(gameObject, time, optional, () => from = gameObject.transform.position,
            t => gameObject.transform.position = from + (to - from) * t);
    }

    public static void scale(GameObject gameObject, Vector3 to, float time, Hashtable optional)
    {
        Vector3 from = Vector3.zero;
        Add(gameObject, time, optional, () => from = gameObject.transform.localScale,
            t => gameObject.transform.localScale = from + (to - from) * t);
    }

    public static void alpha(GameObject gameObject, float to, float time, Hashtable optional)
    {
        float from = 0f;
        Add(gameObject, time, optional, () => from = gameObject.renderer ? gameObject.renderer.material.color.a : 1f,
            t =>
            {
                if (!gameObject.renderer) return;
                Color c = gameObject.renderer.material.color;
                c.a = from + (to - from) * t;
                gameObject.renderer.material.color = c;
            });
    }

    static void Add(GameObject target, float time, Hashtable optional, Action begin, Action<float> apply)
    {
        if (!runner)
        {
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        Tween tw = new Tween { target = target, time = time };
        if (optional != null)
        {
            if (optional["delay"] != null) tw.delay = Convert.ToSingle(optional["delay"]);
            if (optional["ease"] is LeanTweenType) tw.ease = (LeanTweenType)optional["ease"];
            // Keys other than these four are ignored here, though LeanTween reads more options
            // from the table.
            tw.onComplete = optional["onComplete"];
            tw.estimated = optional["useEstimatedTime"] is bool && (bool)optional["useEstimatedTime"];
        }
        bool begun = false;
        tw.apply = t => { if (!begun) { begun = true; begin(); } apply(t); };
        runner.tweens.Add(tw);
    }

    void Update()
    {
        foreach (Tween tw in tweens.ToArray())
        {
            if (!tw.target) { tweens.Remove(tw); continue; }
            float dt = tw.estimated ? Time.unscaledDeltaTime : Time.deltaTime;
            if (tw.delay > 0f) { tw.delay -= dt; if (tw.delay > 0f) continue; dt = -tw.delay; tw.delay = 0f; }
            tw.passed += dt;
            float ratio = tw.time <= 0f ? 1f : Mathf.Clamp01(tw.passed / tw.time);
            tw.apply(ratio >= 1f ? 1f : Ease(tw.ease, ratio));
            if (ratio < 1f) continue;
            tweens.Remove(tw);
            if (tw.onComplete is string) tw.target.SendMessage((string)tw.onComplete, SendMessageOptions.DontRequireReceiver);
            else if (tw.onComplete is Action) ((Action)tw.onComplete)();
        }
    }

    /// <summary>The easing curve of that name at t (0..1), from 0 to 1.</summary>
    public static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        float p = Mathf.PI;
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeInOutQuad: return InOut(t, x => x * x);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1 - Mathf.Pow(1 - t, 3);
            case LeanTweenType.easeInOutCubic: return InOut(t, x => x * x * x);
            case LeanTweenType.easeInQuart: return Mathf.Pow(t, 4);
            case LeanTweenType.easeOutQuart: return 1 - Mathf.Pow(1 - t, 4);
            case LeanTweenType.easeInOutQuart: return InOut(t, x => Mathf.Pow(x, 4));
            case LeanTweenType.easeInQuint: return Mathf.Pow(t, 5);
            case LeanTweenType.easeOutQuint: return 1 - Mathf.Pow(1 - t, 5);
            case LeanTweenType.easeInOutQuint: return InOut(t, x => Mathf.Pow(x, 5));
            case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * p / 2);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * p / 2);
            case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(t * p)) / 2;
            case LeanTweenType.easeInExpo: return t == 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
            case LeanTweenType.easeOutExpo: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            case LeanTweenType.easeInOutExpo: return InOut(t, x => x == 0 ? 0 : Mathf.Pow(2, 10 * (x - 1)));
            case LeanTweenType.easeInCirc: return 1 - Mathf.Sqrt(1 - t * t);
            case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
            case LeanTweenType.easeInOutCirc: return InOut(t, x => 1 - Mathf.Sqrt(1 - x * x));
            case LeanTweenType.easeInBounce: return 1 - Bounce(1 - t);
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeInOutBounce: return InOut(t, x => 1 - Bounce(1 - x));
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: return 1 + (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s);
            case LeanTweenType.easeInOutBack: return InOut(t, x => x * x * ((s2 + 1) * x - s2));
            case LeanTweenType.easeInElastic: return t == 0 || t == 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * p / 0.3f);
            case LeanTweenType.easeOutElastic: return t == 0 || t == 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * p / 0.3f) + 1;
            case LeanTweenType.easeInOutElastic: return InOut(t, x => x == 0 || x == 1 ? x : -Mathf.Pow(2, 10 * (x - 1)) * Mathf.Sin((x - 1.1125f) * 2 * p / 0.45f));
            default: return t;
        }
    }

    static float InOut(float t, Func<float, float> easeIn)
    {
        return t < 0.5f ? easeIn(t * 2) / 2 : 1 - easeIn((1 - t) * 2) / 2;
    }

    static float Bounce(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
