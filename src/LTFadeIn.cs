/*
 * Fades the object's alpha up to 1 with LeanTween, using the serialized duration, delay and easing
 * curve, and raises its UnityEvents when the tween starts and ends. Other code may call PlayTween
 * at any time, and Start calls it once when playOnStart is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LTFadeIn : MonoBehaviour {
    [Header("Parameters")]
    [SerializeField]
    private float time;
    [SerializeField]
    private float delay;
    [SerializeField]
    private AnimationCurve easing;
    [SerializeField]
    private bool playOnStart;

    [Header("Events")]
    [SerializeField]
    private UnityEvent onStart;
    [SerializeField]
    private UnityEvent onComplete;

    public void PlayTween() {
        CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        LTDescr tweenFadeIn = null;
        // A CanvasGroup is tried first so that its child graphics fade with it, then a
        // RectTransform, then the GameObject itself.
        if (cg != null) {
            tweenFadeIn = LeanTween.alphaCanvas(cg, 1f, time);
        } else if (rectTransform != null) {
            tweenFadeIn = LeanTween.alpha(rectTransform, 1f, time);
        } else {
            tweenFadeIn = LeanTween.alpha(gameObject, 1f, time);
        }
        tweenFadeIn.setDelay(delay);
        tweenFadeIn.setEase(easing);
        // The lambdas read the events when the tween fires, so listeners added after PlayTween
        // still run.
        tweenFadeIn.setOnStart(() => onStart.Invoke());
        tweenFadeIn.setOnComplete(() => onComplete.Invoke());
    }

    void Start() {
        if (playOnStart) {
            PlayTween();
        }
    }

    void Reset() {
        time = 0f;
        delay = 0f;
        // The default curve is a linear ramp from (0, 0) to (1, 1).
        easing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        playOnStart = false;
    }
}
