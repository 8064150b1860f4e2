/*
 * Fades the object's alpha down to 0 with LeanTween over the serialized time after the serialized
 * delay, shaped by the easing curve, and fires onStart and onComplete around it. Start runs
 * PlayTween once if playOnStart is checked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LTFadeOut : MonoBehaviour {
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
        LTDescr tweenFadeOut = null;
        // CanvasGroup alpha covers all child graphics, so a CanvasGroup is preferred over a
        // RectTransform, with the GameObject as the last fallback.
        if (cg != null) {
            tweenFadeOut = LeanTween.alphaCanvas(cg, 0f, time);
        } else if (rectTransform != null) {
            tweenFadeOut = LeanTween.alpha(rectTransform, 0f, time);
        } else {
            tweenFadeOut = LeanTween.alpha(gameObject, 0f, time);
        }
        tweenFadeOut.setDelay(delay);
        tweenFadeOut.setEase(easing);
        tweenFadeOut.setOnStart(() => onStart.Invoke());
        tweenFadeOut.setOnComplete(() => onComplete.Invoke());
    }

    void Start() {
        if (playOnStart) {
            PlayTween();
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset from the Inspector.
    /// </summary>
    void Reset() {
        time = 0f;
        delay = 0f;
        // The default curve is a linear ramp from (0, 0) to (1, 1).
        easing = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        playOnStart = false;
    }
}
