// Small working replacement for LeanTween, which no registry here serves: the calls that the LT
// components make, written from them and their comments. One hidden object's Update plays every tween.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens values on canvas groups, images, sprites, transforms and rect transforms. Each call
/// returns a chainable descriptor that reads its start value only once its delay has run out. A
/// hidden object, made on first use, advances every pending descriptor each frame by Time.deltaTime
/// and drops each one after its last loop.
/// </summary>
public class LeanTween : MonoBehaviour {
    private static LeanTween m_instance;
    private readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time) {
        return Add(() => { float from = canvasGroup.alpha; return e => canvasGroup.alpha = from + (to - from) * e; }, time);
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time) {
        Image image = rectTransform.GetComponent<Image>();
        return Add(() => { float from = image.color.a; return e => image.color.a = from + (to - from) * e; }, time);
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time) {
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        return Add(() => { float from = sprite.color.a; return e => sprite.color.a = from + (to - from) * e; }, time);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) {
        Transform t = gameObject.transform;
        return Add(() => { Vector3 from = t.position; return e => t.position = from + (to - from) * e; }, time);
    }

    public static LTDescr move(RectTransform rectTransform, Vector2 to, float time) {
        return Add(() => { Vector2 from = rectTransform.anchoredPosition; return e => rectTransform.anchoredPosition = from + (to - from) * e; }, time);
    }

    /// <summary>
    /// Turns by add degrees about axis, relative to the rotation the object has when the tween starts.
    /// </summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) {
        Transform t = gameObject.transform;
        return Add(() => { Quaternion from = t.rotation; return e => t.rotation = from * Quaternion.AngleAxis(add * e, axis); }, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
        Transform t = gameObject.transform;
        return Add(() => { Vector3 from = t.localScale; return e => t.localScale = from + (to - from) * e; }, time);
    }

    // begin reads the start value when the delay ends and returns what applies an eased ratio.
    private static LTDescr Add(Func<Action<float>> begin, float time) {
        if (m_instance == null) {
            m_instance = new GameObject("LeanTween").AddComponent<LeanTween>();
        }
        LTDescr tween = new LTDescr { begin = begin, time = time };
        m_instance.tweens.Add(tween);
        return tween;
    }

    void Update() {
        foreach (LTDescr tween in tweens.ToArray()) {
            if (tween.Advance(Time.deltaTime)) {
                tweens.Remove(tween);
            }
        }
    }
}

public class LTDescr {
    internal Func<Action<float>> begin;
    internal float time;
    private Action<float> apply;
    private float delay;
    private float elapsed;
    private int leg;
    private int loopCount;
    private bool pingPong;
    private AnimationCurve ease;
    private Action onStart;
    private Action onComplete;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(AnimationCurve ease) { this.ease = ease; return this; }
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setLoopCount(int loopCount) { this.loopCount = loopCount; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setLoopClamp() { pingPong = false; return this; }

    /// <summary>
    /// True once the last loop has ended: a loop count of 0 or 1 plays once, a negative one without end.
    /// </summary>
    internal bool Advance(float deltaTime) {
        if ((delay -= deltaTime) > 0f) {
            return false;
        }
        if (apply == null) {
            onStart?.Invoke();
            apply = begin();
            deltaTime = -delay;
        }
        elapsed += deltaTime;
        float ratio = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
        float position = pingPong && leg % 2 == 1 ? 1f - ratio : ratio;
        apply(ease != null ? ease.Evaluate(position) : position);
        if (ratio < 1f) {
            return false;
        }
        elapsed -= time;
        leg++;
        if (loopCount < 0 || leg < Math.Max(loopCount, 1) * (pingPong ? 2 : 1)) {
            return false;
        }
        onComplete?.Invoke();
        return true;
    }
}
